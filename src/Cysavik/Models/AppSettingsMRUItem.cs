using System.IO;

namespace Cysavik.Models
{
    /// <summary>
    /// Contains an application project Most Recently Used Item
    /// </summary>
    public class AppSettingsMRUItem
    {
        /// <summary>
        /// Name, directory and full path are kept as three separate strings, and all three are
        /// serialized. Their consistency rests on whoever sets them.
        /// </summary>
        private string fileName;
        private string pathName;
        private string fullName;

        /// <summary>
        /// Initializes a new instance of the AppSettingsMRUItem class.
        /// </summary>
        public AppSettingsMRUItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AppSettingsMRUItem class.
        /// </summary>
        public AppSettingsMRUItem(string fullName)
        {
        }

        /// <summary>
        /// File name of the mru item.
        /// </summary>
        public string FileName { get => default; set { } }

        /// <summary>
        /// Directory of the mru item.
        /// </summary>
        public string PathName { get => default; set { } }

        /// <summary>
        /// Full file name of the mru item.
        /// </summary>
        public string FullName { get => default; set { } }
    }
}
