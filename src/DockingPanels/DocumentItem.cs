using System.Collections.ObjectModel;

namespace DockingPanels
{
    /// <summary>
    /// An entry of the open or recently used documents.
    /// </summary>
    internal class DocumentItem
    {
        /// <summary>
        /// The name shown on the document's tab.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The text lines the document shows, oldest first.
        /// </summary>
        public ObservableCollection<string> Lines { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Opens the document again; set for a recently used one.
        /// </summary>
        public System.Windows.Input.ICommand Command { get; set; }
    }
}
