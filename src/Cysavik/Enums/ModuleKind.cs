namespace Cysavik.Enums
{
    /// <summary>
    /// The module the main window is working in.
    /// </summary>
    internal enum ModuleKind
    {
        None,
        Case,
        Signal
    }
}
