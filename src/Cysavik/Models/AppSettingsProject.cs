using System.Windows;

namespace Cysavik.Models
{
    /// <summary>
    /// Contains a collection of application project settings.
    /// </summary>
    public class AppSettingsProject
    {
        /// <summary>
        /// Holds the path of the last opened test-case file, kept as the file name is stored so it
        /// can be reopened on the next start.
        /// </summary>
        private string caseProjectFileName;
        /// <summary>
        /// Holds the path of the last opened signal-database file, kept separate from the test-case
        /// path so each project type reopens on its own.
        /// </summary>
        private string signalProjectFileName;
        /// <summary>
        /// Unsaved-changes flag for the test-case source. Its property is marked XmlIgnore, so the
        /// flag lives only for the running session and is never restored from the settings file.
        /// </summary>
        private bool caseProjectIsChanged;
        /// <summary>
        /// Selects the kind of separator line in printed reports. It is an int rather than an enum,
        /// so any number read back from the settings file is accepted as is.
        /// </summary>
        private int caseProjectPrintSeperator;
        /// <summary>
        /// Separator text for printed reports, described as a run of '-' characters. The shown code
        /// does not check its content or length.
        /// </summary>
        private string caseProjectPrintSeperatorCustom;
        /// <summary>
        /// Report print switches: each one turns a section of the printed test report on or off.
        /// </summary>
        private bool caseProjectPrintHead;
        private bool caseProjectPrintStartTime;
        private bool caseProjectPrintExecuteTime;
        private bool caseProjectPrintFrame;
        private bool caseProjectPrintResult;
        /// <summary>
        /// Unsaved-changes flag for the signal source. Like the test-case flag, its property is
        /// XmlIgnore, so it is never persisted.
        /// </summary>
        private bool signalProjectIsChanged;

        /// <summary>
        /// The file name of the last opened test item source file.
        /// </summary>
        public string CaseProjectFileName { get => caseProjectFileName; set => caseProjectFileName = value; }

        /// <summary>
        /// The value indicating whether the current test item source is changed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool CaseProjectIsChanged { get => caseProjectIsChanged; set => caseProjectIsChanged = value; }

        /// <summary>
        /// The type of the seperator line in printed document.
        /// </summary>
        public int CaseProjectPrintSeperator { get => caseProjectPrintSeperator; set => caseProjectPrintSeperator = value; }

        /// <summary>
        /// The seperator text (multiple '-')
        /// </summary>
        public string CaseProjectPrintSeperatorCustom { get => caseProjectPrintSeperatorCustom; set => caseProjectPrintSeperatorCustom = value; }

        /// <summary>
        /// The value indicating whether the description of the test case printed.
        /// </summary>
        public bool CaseProjectPrintHead { get => caseProjectPrintHead; set => caseProjectPrintHead = value; }

        /// <summary>
        /// The value indicating whether the start time of the execution printed.
        /// </summary>
        public bool CaseProjectPrintStartTime { get => caseProjectPrintStartTime; set => caseProjectPrintStartTime = value; }

        /// <summary>
        /// The value indicating whether the execution time printed.
        /// </summary>
        public bool CaseProjectPrintExecuteTime { get => caseProjectPrintExecuteTime; set => caseProjectPrintExecuteTime = value; }

        /// <summary>
        /// The value indicating whether the collection of frames printed.
        /// </summary>
        public bool CaseProjectPrintFrame { get => caseProjectPrintFrame; set => caseProjectPrintFrame = value; }

        /// <summary>
        /// The value indicating whether the collection of results printed.
        /// </summary>
        public bool CaseProjectPrintResult { get => caseProjectPrintResult; set => caseProjectPrintResult = value; }

        /// <summary>
        /// The file name of the last opened signal database source file.
        /// </summary>
        public string SignalProjectFileName { get => signalProjectFileName; set => signalProjectFileName = value; }

        /// <summary>
        /// The value indicating whether the current signal source is changed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SignalProjectIsChanged { get => signalProjectIsChanged; set => signalProjectIsChanged = value; }

        /// <summary>
        /// Resets everything in this class to default value.
        /// </summary>
        public void Reset()
        {
            this.CaseProjectFileName = string.Empty;
            this.CaseProjectIsChanged = false;
            this.CaseProjectPrintSeperator = 0;
            this.CaseProjectPrintSeperatorCustom = new string('-', 40);
            this.CaseProjectPrintHead = true;
            this.CaseProjectPrintStartTime = true;
            this.CaseProjectPrintExecuteTime = true;
            this.CaseProjectPrintFrame = true;
            this.CaseProjectPrintResult = true;
            this.SignalProjectFileName = string.Empty;
            this.SignalProjectIsChanged = false;
        }
    }

    /// <summary>
    /// Contains a collection of application view state settings
    /// </summary>
    public class AppSettingsView
    {
        /// <summary>
        /// Theme name stored as plain text. Nothing here checks it against the available themes.
        /// </summary>
        private string applicationThemeName;
        /// <summary>
        /// Main-window layout stored so the window can be restored. The state mirrors the WPF
        /// WindowState, and XmlSerializer writes it by member name.
        /// </summary>
        private AppSettingsWindowState mainWindowState;
        private double mainWindowWidth;
        private double mainWindowHeight;
        /// <summary>
        /// Width of the explorer pane inside the main window, kept apart from the window size.
        /// </summary>
        private double mainWindowExplorerWidth;

        /// <summary>
        /// Name of the application theme
        /// </summary>
        public string ApplicationThemeName { get => applicationThemeName; set => applicationThemeName = value; }

        /// <summary>
        /// The state of the main window,
        /// </summary>
        public AppSettingsWindowState MainWindowState { get => mainWindowState; set => mainWindowState = value; }

        /// <summary>
        /// The width of the main window,
        /// </summary>
        public double MainWindowWidth { get => mainWindowWidth; set => mainWindowWidth = value; }

        /// <summary>
        /// The height of the main window,
        /// </summary>
        public double MainWindowHeight { get => mainWindowHeight; set => mainWindowHeight = value; }

        /// <summary>
        /// The width of the main window's explorer window,
        /// </summary>
        public double MainWindowExplorerWidth { get => mainWindowExplorerWidth; set => mainWindowExplorerWidth = value; }

        /// <summary>
        /// Resets everything in this class to default value.
        /// </summary>
        public void Reset()
        {
            this.ApplicationThemeName = string.Empty;
            this.MainWindowState = AppSettingsWindowState.Normal;
            this.MainWindowWidth = 1024;
            this.MainWindowHeight = 768;
            this.MainWindowExplorerWidth = 250;
        }
    }

    /// <summary>
    /// Contains a collection of application project Most Recently Used Items
    /// </summary>
    public class AppSettingsMRU
    {
        /// <summary>
        /// Upper limit on the recent-file list. Its property is XmlIgnore, so the limit is never
        /// read from the settings file.
        /// </summary>
        private int maxCount;
        /// <summary>
        /// Recent-file list. It is observable so that bound views follow additions and removals.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AppSettingsMRUItem> mruFiles;

        /// <summary>
        /// Initializes a new instance of the AppSettingsMRU class.
        /// </summary>
        public AppSettingsMRU()
        {
            maxCount = 10;
            mruFiles = new System.Collections.ObjectModel.ObservableCollection<AppSettingsMRUItem>();
        }

        /// <summary>
        /// Max item count of the mru 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MaxCount { get => maxCount; set => maxCount = value; }

        /// <summary>
        /// The most recently used files.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AppSettingsMRUItem> MRUFiles { get => mruFiles; set => mruFiles = value; }

        /// <summary>
        /// Adds new mru item.
        /// </summary>
        /// <param name="fileName">Full file name.</param>
        public void Add(string fileName)
        {
            Remove(fileName);
            MRUFiles.Insert(0, new AppSettingsMRUItem(fileName));
            while (MRUFiles.Count > MaxCount)
                MRUFiles.RemoveAt(MRUFiles.Count - 1);
        }

        /// <summary>
        /// Removes mru item.
        /// </summary>
        /// <param name="fileName">Full file name.</param>
        public void Remove(string fileName)
        {
            for (int i = MRUFiles.Count - 1; i >= 0; i--)
                if (string.Equals(MRUFiles[i].FullName, fileName, System.StringComparison.OrdinalIgnoreCase))
                    MRUFiles.RemoveAt(i);
        }

        /// <summary>
        /// Refresh mru list
        /// </summary>
        public void Refresh()
        {
            for (int i = MRUFiles.Count - 1; i >= 0; i--)
                if (i >= MaxCount || !System.IO.File.Exists(MRUFiles[i].FullName))
                    MRUFiles.RemoveAt(i);
        }

        /// <summary>
        /// Resets everything in this class to default value.
        /// </summary>
        public void Reset()
        {
            MRUFiles.Clear();
        }
    }
}
