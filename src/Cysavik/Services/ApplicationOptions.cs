using System;
using System.IO;
using System.Xml.Serialization;
using Cysavik.Models;

namespace Cysavik.Services
{
    /// <summary>
    /// Owns the program settings and keeps them in AppSettings.xml in the user's application data
    /// folder.
    /// </summary>
    internal class ApplicationOptions
    {
        /// <summary>
        /// Path of the settings file.
        /// </summary>
        static readonly string FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cysavik", "AppSettings.xml");

        static readonly ApplicationOptions options = new ApplicationOptions();

        /// <summary>
        /// The settings; every section is present.
        /// </summary>
        public AppSettings Settings { get; private set; } = CreateDefault();

        public static ApplicationOptions instance()
        {
            return options;
        }

        /// <summary>
        /// Reads the settings file. Without a file the defaults stay and the load counts as done;
        /// a file that cannot be read leaves the defaults and returns false.
        /// </summary>
        public bool Load()
        {
            if (!File.Exists(FileName))
                return true;
            try
            {
                using (FileStream stream = File.OpenRead(FileName))
                {
                    AppSettings settings = (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
                    AppSettings defaults = CreateDefault();
                    settings.GeneralSettings = settings.GeneralSettings ?? defaults.GeneralSettings;
                    settings.CommSettings = settings.CommSettings ?? defaults.CommSettings;
                    settings.ViewSettings = settings.ViewSettings ?? defaults.ViewSettings;
                    settings.ProjectSettings = settings.ProjectSettings ?? defaults.ProjectSettings;
                    settings.MRUSettings = settings.MRUSettings ?? defaults.MRUSettings;
                    Settings = settings;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the settings file; false when it cannot be written.
        /// </summary>
        public bool Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                using (FileStream stream = File.Create(FileName))
                {
                    new XmlSerializer(typeof(AppSettings)).Serialize(stream, Settings);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static AppSettings CreateDefault()
        {
            AppSettings settings = new AppSettings()
            {
                GeneralSettings = new AppSettingsGeneral(),
                CommSettings = new AppSettingsComm(),
                ViewSettings = new AppSettingsView(),
                ProjectSettings = new AppSettingsProject(),
                MRUSettings = new AppSettingsMRU()
            };
            settings.Reset();
            return settings;
        }
    }
}
