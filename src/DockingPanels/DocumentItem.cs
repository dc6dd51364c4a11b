namespace DockingPanels
{
    /// <summary>
    /// An entry of the open or recently used documents.
    /// </summary>
    internal class DocumentItem
    {
    }
}
