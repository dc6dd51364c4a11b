using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bootstrap;
using Cysavik.Models;
using ProjectInfo;

namespace Cysavik.Services
{
    /// <summary>
    /// Owns the program settings and keeps them in AppSettings.xml in the user's application data
    /// folder, and the list of plugin assemblies in the Plugins folder beside the program.
    /// </summary>
    internal class ApplicationOptions
    {
        static readonly ApplicationOptions options = new ApplicationOptions(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cysavik", "AppSettings.xml"),
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"));

        /// <summary>
        /// Path of the settings file.
        /// </summary>
        readonly string fileName;

        /// <summary>
        /// Folder whose assemblies are the plugins.
        /// </summary>
        readonly string pluginDirectory;

        /// <summary>
        /// The settings; every section is present.
        /// </summary>
        public AppSettings Settings { get; private set; } = new AppSettings();

        /// <summary>
        /// The plugin assemblies that Load found, by name.
        /// </summary>
        public List<AssemblyReference> Plugins { get; private set; } = new List<AssemblyReference>();

        internal ApplicationOptions(string fileName, string pluginDirectory)
        {
            this.fileName = fileName;
            this.pluginDirectory = pluginDirectory;
        }

        public static ApplicationOptions instance()
        {
            return options;
        }

        /// <summary>
        /// Lists the plugins and hands their names to the script runners, then reads the settings
        /// file. Without a file every section has its defaults and the load counts as done; a file
        /// that cannot be read also gives the defaults, and returns false.
        /// </summary>
        public bool Load()
        {
            Plugins = FindPlugins(pluginDirectory);
            ScriptRunnerFactory.SetPluginNames(Plugins.Select(plugin => plugin.Name).ToArray());

            Settings = new AppSettings();
            if (!File.Exists(fileName))
                return true;
            try
            {
                // Sections missing from the file keep the defaults the constructor gave them.
                Settings = Kernel.BSXmlFile.Read<AppSettings>(fileName);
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
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                Kernel.BSXmlFile.Write(fileName, Settings);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The assemblies (*.dll) of the folder, in name order; none when the folder is missing.
        /// </summary>
        static List<AssemblyReference> FindPlugins(string directory)
        {
            if (!Directory.Exists(directory))
                return new List<AssemblyReference>();
            return Directory.GetFiles(directory, "*.dll")
                .OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .Select(file => new AssemblyReference() { Name = Path.GetFileNameWithoutExtension(file), Assembly = Path.GetFileName(file) })
                .ToList();
        }
    }
}
