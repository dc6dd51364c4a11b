using System.IO;
using Cysavik.Kernel;
using Cysavik.Models;

namespace Cysavik.Services
{
    /// <summary>
    /// New, open, save and the changed flag of the signal project, kept in the project settings
    /// (SignalProjectFileName, SignalProjectIsChanged), as CaseProjectFile does for the case project.
    /// The recent files stay the case projects'.
    /// </summary>
    internal class SignalProjectFile
    {
        readonly AppSettingsGeneral general;
        readonly AppSettingsProject project;

        public SignalProjectFile(AppSettings settings)
        {
            general = settings.GeneralSettings;
            project = settings.ProjectSettings;
        }

        /// <summary>
        /// The file name without extension, "Untitled" before the first save, with "*" when changed.
        /// </summary>
        public string Name => (string.IsNullOrEmpty(project.SignalProjectFileName) ? "Untitled" : Path.GetFileNameWithoutExtension(project.SignalProjectFileName)) + (project.SignalProjectIsChanged ? " *" : "");

        /// <summary>
        /// An empty project with no file; also what Close leaves behind.
        /// </summary>
        public BSSignalRegistry New()
        {
            project.SignalProjectFileName = string.Empty;
            project.SignalProjectIsChanged = false;
            return new BSSignalRegistry();
        }

        /// <summary>
        /// At start the last project opens when the general settings ask for it and it loads,
        /// otherwise the project is new.
        /// </summary>
        public BSSignalRegistry Start()
        {
            string fileName = project.SignalProjectFileName;
            return (general.OpOpenLastProjectsOnStartup && !string.IsNullOrEmpty(fileName) ? Open(fileName) : null) ?? New();
        }

        /// <summary>
        /// Null when the file cannot be loaded: the settings stay as they were.
        /// </summary>
        public BSSignalRegistry Open(string fileName)
        {
            BSSignalRegistry registry = BSSignalRegistrySerializer.Load(fileName);
            if (registry == null)
                return null;
            project.SignalProjectFileName = fileName;
            project.SignalProjectIsChanged = false;
            return registry;
        }

        /// <summary>
        /// False when the file cannot be written: the project then keeps its old file and stays
        /// changed.
        /// </summary>
        public bool Save(BSSignalRegistry registry, string fileName)
        {
            if (!BSSignalRegistrySerializer.Save(fileName, registry))
                return false;
            project.SignalProjectFileName = fileName;
            project.SignalProjectIsChanged = false;
            return true;
        }

        /// <summary>
        /// A changed selection, or another project put into the editor, is not a change of the project.
        /// </summary>
        public void MarkChanged(string propertyName)
        {
            if (propertyName != "SelectedSignal" && propertyName != "SignalRegistry")
                project.SignalProjectIsChanged = true;
        }
    }
}
