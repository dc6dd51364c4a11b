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
            this.fullName = fullName;
            this.fileName = Path.GetFileName(fullName);
            this.pathName = Path.GetDirectoryName(fullName);
        }

        /// <summary>
        /// File name of the mru item.
        /// </summary>
        public string FileName { get => fileName; set => fileName = value; }

        /// <summary>
        /// Directory of the mru item.
        /// </summary>
        public string PathName { get => pathName; set => pathName = value; }

        /// <summary>
        /// Full file name of the mru item.
        /// </summary>
        public string FullName { get => fullName; set => fullName = value; }
    }
}
