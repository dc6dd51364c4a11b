namespace Cysavik
{
    /// <summary>
    /// Holds the main view model for code that has no reference to the main window. No file in the
    /// Cysavik namespaces imports System.Threading, so this name does not hide System.Threading.Thread.
    /// </summary>
    internal static class Thread
    {
        /// <summary>
        /// Set by the MainViewModel constructor; null before the main view model exists.
        /// </summary>
        public static MainViewModel currentMainViewModel;
    }
}
