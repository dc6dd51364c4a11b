using System.IO;
using Cysavik.Kernel;
using Cysavik.Models;

namespace Cysavik.Services
{
    /// <summary>
    /// New, open, save and the changed flag of the case project, kept in the project settings
    /// (CaseProjectFileName, CaseProjectIsChanged) with the recent files. The main view model asks
    /// the user and shows the results; this class does the work.
    /// </summary>
    internal class CaseProjectFile
    {
        readonly AppSettingsGeneral general;
        readonly AppSettingsProject project;
        readonly AppSettingsMRU mru;

        public CaseProjectFile(AppSettings settings)
        {
            general = settings.GeneralSettings;
            project = settings.ProjectSettings;
            mru = settings.MRUSettings;
        }

        /// <summary>
        /// The file name without extension, "Untitled" before the first save, with "*" when changed.
        /// </summary>
        public string Name => (string.IsNullOrEmpty(project.CaseProjectFileName) ? "Untitled" : Path.GetFileNameWithoutExtension(project.CaseProjectFileName)) + (project.CaseProjectIsChanged ? " *" : "");

        /// <summary>
        /// An empty project with no file; also what Close leaves behind.
        /// </summary>
        public BSCaseRegistry New()
        {
            project.CaseProjectFileName = string.Empty;
            project.CaseProjectIsChanged = false;
            return new BSCaseRegistry();
        }

        /// <summary>
        /// At start, the recent files lose those that are gone; the last project opens when the
        /// general settings ask for it and it loads, otherwise the project is new.
        /// </summary>
        public BSCaseRegistry Start()
        {
            mru.Refresh();
            string fileName = project.CaseProjectFileName;
            return (general.OpOpenLastProjectsOnStartup && !string.IsNullOrEmpty(fileName) ? Open(fileName) : null) ?? New();
        }

        /// <summary>
        /// Null when the file cannot be loaded: the settings stay as they were and the file leaves
        /// the recent files.
        /// </summary>
        public BSCaseRegistry Open(string fileName)
        {
            BSCaseRegistry registry = BSCaseRegistrySerializer.Load(fileName);
            if (registry == null)
            {
                mru.Remove(fileName);
                return null;
            }
            project.CaseProjectFileName = fileName;
            project.CaseProjectIsChanged = false;
            mru.Add(fileName);
            return registry;
        }

        /// <summary>
        /// False when the file cannot be written: the project then keeps its old file and stays
        /// changed.
        /// </summary>
        public bool Save(BSCaseRegistry registry, string fileName)
        {
            if (!BSCaseRegistrySerializer.Save(fileName, registry))
                return false;
            project.CaseProjectFileName = fileName;
            project.CaseProjectIsChanged = false;
            mru.Add(fileName);
            return true;
        }

        /// <summary>
        /// A changed selection or run report is view state, and a new registry in the case editor is
        /// the project being attached; none of them changes the project.
        /// </summary>
        public void MarkChanged(string propertyName)
        {
            if (propertyName != "SelectedItem" && propertyName != "SelectedCase" && propertyName != "CaseRegistry" && propertyName != "CaseReport")
                project.CaseProjectIsChanged = true;
        }
    }
}
