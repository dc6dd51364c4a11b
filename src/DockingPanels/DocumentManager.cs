using System.Windows.Controls;
using Cysavik.Services;

namespace DockingPanels
{
    /// <summary>
    /// The area of the main window that hosts the documents.
    /// </summary>
    internal class DocumentManager : ContentControl
    {
        /// <summary>
        /// Name of the character encoding of the documents: the communication encoding of the settings.
        /// </summary>
        public string CurrentEncoding => ApplicationOptions.instance().Settings.GeneralSettings.CommEncoding.EncodingName;
    }
}
