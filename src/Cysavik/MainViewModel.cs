/*
 * Serves as the main window's view model: it holds the status bar text, the serial-port choice
 * lists, the output document and the window's commands, and it ties the case and signal projects
 * to the shared AppData and its channel. The constructor fills the port lists, sets the status,
 * hooks AppData.Case and channel events, loads the settings, creates both editor view models and
 * attaches the projects that CaseProject.Start and SignalProject.Start return, then builds the
 * commands. Attaching a project swaps the registry, replaces or reuses the processor and sets
 * CurrentModule, whose setter refreshes the title. Edit and run commands forward to the current
 * module's editor through GetModuleCommand. Project edits set the changed flags in the settings,
 * and the close and save prompts read those flags.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

using Cysavik.Kernel;
using Cysavik.Enums;
using Cysavik.Services;
using Cysavik.Models;

using BulletinStrip;
using BulletinViewModels;
using CaseManagement;
using DockingPanels;


namespace Cysavik
{
    /// <summary>
    /// Derives from the DevExpress ViewModelBase: SetProperty stores a field and notifies bindings,
    /// and RaisePropertyChanged notifies a computed property by name, as SetCommBusy does for the
    /// power glyphs.
    /// </summary>
    class MainViewModel : ViewModelBase
    {
        // Property
        public AppData AppData { get; }

        // Method
        public bool IsReady()
        {
            // Returns true unconditionally; no state is checked.
            return true;
        }

        // Field
        private bool topmost = true;

        /// <summary>
        /// Starts at true, so the window starts above other windows; the pin-top command switches it.
        /// </summary>
        public bool Topmost { get => topmost; private set => SetProperty(ref topmost, value); }

        // Field
        private string title;

        // Property
        public string Title { get => title; private set => SetProperty(ref title, value); }

        // Field
        private ModuleKind currentModule;

        /// <summary>
        /// The open project the window shows and edits; the user chooses it, and New and Open of a
        /// project choose its module. The title follows it.
        /// </summary>
        public ModuleKind CurrentModule
        {
            // The setter below refreshes the title for both kinds, but only the refresh that
            // matches the new module changes Title. For example, setting Signal leaves the case
            // refresh idle and sets "Cysavik - " plus the signal project's name. Both refreshes
            // run on every assignment, even when the value is unchanged.
            get => currentModule;
            set { SetProperty(ref currentModule, value); RefreshCaseRegistry(); RefreshSignalRegistry(); }
        }

        /// <summary>
        /// The program settings, so the window can bind the communication choices to
        /// AppSettings.CommSettings.
        /// </summary>
        public AppSettings AppSettings => ApplicationOptions.instance().Settings;

        // Method
        public void SetModule2(string[] args)
        {
        }

        // Property
        public SignalEditor.SignalEditorViewModel VMSignalRegistry { get; private set; }

        // Property
        public CaseEditorViewModel VMCaseRegistry { get; private set; }

        // Field
        private BulletinViewModel moduleChangeSource;

        // Method
        public BulletinViewModel GetModuleChangeSource()
        {
            return moduleChangeSource;
        }

        // Method
        private void SetModuleChangeSource(BulletinViewModel value)
        {
            moduleChangeSource = value;
        }

        // Field
        private ObservableCollection<DocumentItem> documentList;

        // Method
        public ObservableCollection<DocumentItem> GetDocuments()
        {
            return documentList;
        }

        // Method
        private void SetDocuments(ObservableCollection<DocumentItem> value)
        {
            documentList = value;
        }

        // Field
        private ObservableCollection<DocumentItem> documents;

        // Property
        public ObservableCollection<DocumentItem> Documents
        {
            // Only the constructor assigns this. The setter raises no PropertyChanged, so bindings
            // keep whichever collection they first read. OnEventChannel and the clear command
            // write into Documents[0] in place.
            get { return documents; }
            private set
            {
                documents = value;
            }
        }

        // Field
        private ObservableCollection<DocumentItem> recentDocuments;

        // Method
        public ObservableCollection<DocumentItem> GetRecentDocuments()
        {
            // The RecentDocuments property reads this field on every access.
            // RefreshRecentDocuments creates the collection once and afterwards refills that same
            // instance.
            return recentDocuments;
        }

        // Property: GetRecentDocuments() for the File menu
        public ObservableCollection<DocumentItem> RecentDocuments => GetRecentDocuments();

        // Method
        private void SetRecentDocuments(ObservableCollection<DocumentItem> value)
        {
            recentDocuments = value;
        }

        // Method
        void OnVMCaseRegistryChanged()
        {
            // Adds a handler each time it runs, so it must run once and only after VMCaseRegistry
            // exists. A second call would make every editor change mark the project and refresh
            // the title twice.
            VMCaseRegistry.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChnaged_VMCaseRegistry);
        }
        void OnVMSignalRegistryChanged()
        {
            // Same rule as the case hook: it runs once, after VMSignalRegistry is created.
            VMSignalRegistry.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged_VMSignalRegistry);
        }
        void OnModuleChangeSourceChanged()
        {
        }

        /// <summary>
        /// The order of the steps matters. AppData must exist before its events are hooked and
        /// before the attach calls. Settings must be loaded before the project files read them.
        /// Each editor view model must exist before its project is attached. SetCommBusy needs
        /// AppData.Channel.
        /// </summary>
        public MainViewModel()
        {
            // The choice lists are filled first. RefreshCommPorts edits CommPorts in place and
            // needs it to be non-null.
            initializeCommunication1();
            initializeCommunication2();
            System.Threading.Thread.Sleep(500);

            // The counter text uses the same "T : " format that OnEventChannel writes after each
            // sent message.
            StatusInfoType = StatusType.READY;
            StatusInfo = "Hello, Good Day!";
            StatusCommTransInfo = "T : 0";
            StatusCommInfo = "None";

            // From here on, anything reading the static Thread.currentMainViewModel gets this
            // instance, even while AppData and the commands are still unset.
            Thread.currentMainViewModel = this;

            AppData = new AppData();

            // AttachCaseRegistry removes this handler from the old registry before it swaps in a
            // new one. This first subscription is what the constructor's attach call removes.
            AppData.Case.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChnaged_Case);
            // The channel is never replaced in this class, so one subscription serves for the view
            // model's life. AttachSignalRegistry hands the same AppData.Channel to every new
            // SignalProcessor.
            AppData.Channel.OnEventChannel += OnEventChannel;

            // A failed load is logged as a warning and construction goes on with whatever the
            // settings object holds. Start, MarkChanged and the recent-file list below all read
            // these settings.
            if (!ApplicationOptions.instance().Load()) LogHelper.WriteLog(ErrorLevel.Warning, "failed: MainViewModel.Load()::ApplicationOptions.Load()");

            // This plain title is short-lived: AttachCaseRegistry below sets CurrentModule to
            // Case, which replaces it with "Cysavik - " plus the case project's name.
            Title = "Cysavik";
            // The output pane must stay first in this list, because OnEventChannel and the clear
            // command both address it as Documents[0].
            Documents = new ObservableCollection<DocumentItem>() { new DocumentItem() { Caption = "Output" } };
            // The case editor is created before the case project is attached, because
            // AttachCaseRegistry reads and sets its Processor and CaseRegistry.
            VMCaseRegistry = new CaseEditorViewModel();
            OnVMCaseRegistryChanged();
            // The last case project reopens when OpOpenLastProjectsOnStartup asks for it.
            AttachCaseRegistry(CaseProject.Start());
            // Runs after the settings are loaded, so the File menu lists the saved recent files.
            // The first call also creates the collection.
            RefreshRecentDocuments();
            // The signal project is attached after the case project, and AttachSignalRegistry
            // leaves CurrentModule alone, so the window starts in the Case module.
            VMSignalRegistry = new SignalEditor.SignalEditorViewModel();
            OnVMSignalRegistryChanged();
            // The last signal project reopens too, on its own.
            AttachSignalRegistry(SignalProject.Start());
            // The commands are built last. Until this call, every command property is null.
            InitCommands();
            // The power button shows the closed port from the start.
            SetCommBusy(false);
        }

        // Method
        private void InitCommands()
        {
            // Each command pairs an execute method with a can-execute method. The forwarding
            // commands re-check the current module each time they are queried, so a module switch
            // changes their state.
            CommandNewCaseProject = new DelegateCommand(OnExecute_CommandNewCaseProject, CanExecute_CommandNewCaseProject);
            CommandNewSignalProject = new DelegateCommand(OnExecute_CommandNewSignalProject, CanExecute_CommandNewSignalProject);
            CommandOpenCaseProject = new DelegateCommand(OnExecute_CommandOpenCaseProject, CanExecute_CommandOpenCaseProject);
            CommandOpenSignalProject = new DelegateCommand(OnExecute_CommandOpenSignalProject, CanExecute_CommandOpenSignalProject);
            // CommandCaseSave has no setter; it reads the field through GetCommandCaseSave, so the
            // command is stored with SetCommandCaseSave. CommandStopLoop below works the same way.
            SetCommandCaseSave(new DelegateCommand(OnExecute_CommandCaseSave, CanExecute_CommandCaseSave));
            CommandClose = new DelegateCommand(OnExecute_CommandClose, CanExecute_CommandClose);
            CommandSave = new DelegateCommand(OnExecute_CommandSave, CanExecute_CommandSave);
            CommandSaveAs = new DelegateCommand(OnExecute_CommandSaveAs, CanExecute_CommandSaveAs);
            CommandSaveAll = new DelegateCommand(OnExecute_CommandSaveAll, CanExecute_CommandSaveAll);
            CommandSettings = new DelegateCommand(OnExecute_CommandSettings, CanExecute_CommandSettings);
            CommandExit = new DelegateCommand(OnExecute_CommandExit, CanExecute_CommandExit);

            CommandPower = new DelegateCommand(OnExecute_CommandPower, CanExecute_CommandPower);
            CommandStimulate = new DelegateCommand(OnExecute_CommandStimulate, CanExecute_CommandStimulate);
            CommandStimulateLoop = new DelegateCommand(OnExecute_CommandStimulateLoop, CanExecute_CommandStimulateLoop);
            CommandStop = new DelegateCommand(OnExecute_CommandStop, CanExecute_CommandStop);
            SetCommandStopLoop(new DelegateCommand(OnExecute_CommandStopLoop, CanExecute_CommandStopLoop));
            CommandPrintHex = new DelegateCommand(OnExecue_CommandPrintHex, CanExecute_CommandPrintHex);
            CommandClear = new DelegateCommand(OnExecute_CommandClear, CanExecute_CommandClear);
            CommandPinTop = new DelegateCommand(OnExecute_CommandPinTop, CanExecute_CommandPinTop);

            CommandReport = new DelegateCommand(OnExectue_CommandReport, CanExecute_CommandReport);
            CommandShowCaseVariableView = new DelegateCommand(OnExecute_CommandShowCaseVariableView, CanExecute_CommandShowCaseVariableView);
            CommandCut = new DelegateCommand(OnExecute_CommandCut, CanExecute_CommandCut);
            CommandCopy = new DelegateCommand(OnExecute_CommandCopy, CanExecute_CommandCopy);
            CommandPaste = new DelegateCommand(OnExecute_CommandPaste, CanExecute_CommandPaste);
            CommandDelete = new DelegateCommand(OnExecute_CommandDelete, CanExecute_CommandDelete);
            CommandMoveUp = new DelegateCommand(OnExecute_CommandMoveUp, CanExecute_CommandMoveUp);
            CommandMoveDown = new DelegateCommand(OnExecute_CommandMoveDown, CanExecute_CommandMoveDown);
            CommandProperties = new DelegateCommand(OnExecute_CommandProperties, CanExecute_CommandProperties);

            // These generic commands receive the binding's CommandParameter as a string or as a
            // ModuleKind. The two calculator commands use the string as the tab to open and fall
            // back to a fixed tab name when it is null.
            CommandCalculator = new DelegateCommand<string>(OnExecute_CommandCalculator, CanExecute_CommandCalculator);
            CommandCalculatorCS = new DelegateCommand<string>(OnExecute_CommandCalculatorCS, CanExecute_CommandCalculatorCS);
            CommandCalculatorCRC = new DelegateCommand(OnExecute_CommandCalculatorCRC, CanExecute_CommandCalculatorCRC);
            CommandCalculatorDES = new DelegateCommand(OnExecute_CommandCalculatorDES, CanExecute_CommandCalculatorDES);
            CommandCalculatorHASH = new DelegateCommand(OnExecute_CommandCalculatorHASH, CanExecute_CommandCalculatorHASH);
            CommandListASCII = new DelegateCommand<string>(OnExecute_CommandListASCII, CanExecute_CommandListASCII);
            CommandConverterUnicode = new DelegateCommand<ModuleKind>(OnExecute_CommandConverterUnicode, CanExecute_CommandConverterUnicode);
            CommandTheme = new DelegateCommand<ModuleKind>(OnExecute_CommandTheme, CanExecute_CommandTheme);
            CommandHelp = new DelegateCommand<ModuleKind>(OnExecute_CommandHelp, CanExecute_CommandHelp);
            CommandFeedback = new DelegateCommand(OnExecute_CommandFeedback, CanExecute_CommandFeedback);
            CommandR = new DelegateCommand(OnExecute_CommandR, CanExecute_CommandR);
            CommandAbout = new DelegateCommand(OnExecute_CommandAbout, CanExecute_CommandAbout);
        }

        /// <summary>
        /// The command of the current module's view model that an edit or run command forwards to;
        /// null when no module is current or the module has no such command.
        /// </summary>
        private ICommand GetModuleCommand(Func<CaseEditorViewModel, ICommand> caseCommand, Func<SignalEditor.SignalEditorViewModel, ICommand> signalCommand)
        {
            // One method serves every forwarded command: the two selectors pick that command from
            // the case or the signal editor. For example, with Signal current,
            // CanExecute_CommandCut asks VMSignalRegistry.CommandCut.
            switch (CurrentModule)
            {
                case ModuleKind.Case: return caseCommand(VMCaseRegistry);
                case ModuleKind.Signal: return signalCommand(VMSignalRegistry);
                // With None or any other module the result is null. The callers then turn null
                // into a false CanExecute through "== true" and skip Execute through "?.".
                default: return null;
            }
        }

        // Method
        private void initializeCommunication2()
        {
        }

        // Method
        private void OnPropertyChnaged_VMCaseRegistry(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of the case editor marks the case project as changed, keyed by
            // the property name, and updates the title. How the name is used is up to
            // CaseProjectFile.
            CaseProject.MarkChanged(e.PropertyName);
            RefreshCaseRegistry();
        }

        // Method
        private void OnPropertyChanged_VMSignalRegistry(object sender, PropertyChangedEventArgs e)
        {
            // The signal counterpart: an editor change marks the signal project as changed and
            // refreshes the title if Signal is current.
            SignalProject.MarkChanged(e.PropertyName);
            RefreshSignalRegistry();
        }

        // Method
        private void AttachCaseRegistry(BSCaseRegistry caseRegistry)
        {
            // AppData.Case is the open project: its changes keep reaching OnPropertyChnaged_Case.
            AppData.Case.PropertyChanged -= OnPropertyChnaged_Case;
            // The handler moves from the old registry to the new one. Edits in a replaced project
            // then stop marking the open one, and no registry carries the handler twice.
            AppData.Case = caseRegistry;
            AppData.Case.PropertyChanged += OnPropertyChnaged_Case;
            // A run of the previous project stops; the open project's cases run and answer on the program's channel.
            VMCaseRegistry.Processor?.StopCaseStimulation();
            // The case scheduler is created on the first attach and then reused, stopped first by
            // the line above. It is built on AppData, so it sees each newly swapped AppData.Case.
            VMCaseRegistry.Processor = VMCaseRegistry.Processor ?? new CaseScheduler(AppData);
            VMCaseRegistry.CaseRegistry = caseRegistry;
            // Creating or opening a case project always switches to the Case module. The setter
            // then puts the new project's name in the title.
            CurrentModule = ModuleKind.Case;
            // The case variable view follows AppData.Case through this.
            RaisePropertyChanged(nameof(AppData));
        }

        // Method
        private void AttachSignalRegistry(BSSignalRegistry signalRegistry)
        {
            // A run of the previous project stops; the project's signals go out on the program's channel.
            VMSignalRegistry.Processor?.Stop();
            // Unlike the case side, every attach builds a new SignalProcessor after stopping the
            // old one.
            VMSignalRegistry.Processor = new SignalProcessing.SignalProcessor(AppData.Channel);
            VMSignalRegistry.SignalRegistry = signalRegistry;
            // The title changes only if Signal is already current. Callers that switch to the
            // signal module set CurrentModule before they attach, so this refresh runs after the
            // registry is set.
            RefreshSignalRegistry();
        }

        // Method
        private void RefreshCaseRegistry()
        {
            // For example, with Case current and a project named "Bench", the title becomes
            // "Cysavik - Bench". With Signal current, nothing changes.
            if (CurrentModule == ModuleKind.Case)
                Title = "Cysavik - " + CaseProject.Name;
        }

        /// <summary>
        /// The open, save and changed-flag work on the program's settings (see CaseProjectFile).
        /// </summary>
        private CaseProjectFile CaseProject => new CaseProjectFile(ApplicationOptions.instance().Settings);

        /// <summary>
        /// Label and pattern alternate around the bars, so the dialog offers two choices, with XML
        /// files first.
        /// </summary>
        private const string CaseProjectFilter = "Case projects (*.xml)|*.xml|All files (*.*)|*.*";

        /// <summary>
        /// True when a project may be closed: it is unchanged, or the user saved it or chose not to.
        /// </summary>
        private static bool QueryCloseProject(bool changed, string question, Func<bool> save)
        {
            // An unchanged project closes without a prompt.
            if (!changed)
                return true;
            // Yes closes only if the save succeeds, so a cancelled file dialog or a failed save
            // keeps the project open. No discards the changes. Cancel, or closing the box, returns
            // false.
            switch (ThemedMessageBox.Show("Cysavik", question, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes: return save();
                case MessageBoxResult.No: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Save as, or a project without a file, asks for the file first; a failed save is shown.
        /// </summary>
        private static bool SaveProject(bool saveAs, string fileName, string filter, string kind, Func<string, bool> save)
        {
            // Asks for a file when saving as, or when the project has no file name, null or empty.
            // The dialog starts with the current name. A cancelled dialog returns false and never
            // calls save.
            if (saveAs || string.IsNullOrEmpty(fileName))
            {
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog() { Filter = filter, FileName = fileName };
                if (dialog.ShowDialog() != true)
                    return false;
                fileName = dialog.FileName;
            }
            // The save delegate gets the chosen name, and the error box names the same file.
            bool saved = save(fileName);
            if (!saved)
                ThemedMessageBox.Show("Cysavik", "The " + kind + " project cannot be saved to " + fileName + ".", MessageBoxButton.OK, MessageBoxImage.Error);
            return saved;
        }

        /// <summary>
        /// Reads the case changed flag from the settings. Yes saves to the current file and asks
        /// for one only if the project has none.
        /// </summary>
        internal bool QueryCloseCaseProject()
        {
            return QueryCloseProject(ApplicationOptions.instance().Settings.ProjectSettings.CaseProjectIsChanged, "Save the changes to the case project?", () => SaveCaseProject(false));
        }

        private bool SaveCaseProject(bool saveAs)
        {
            // The title and the recent list are refreshed whether or not the save worked, because
            // a save can change the file name and the recent files, which live in the settings.
            bool saved = SaveProject(saveAs, ApplicationOptions.instance().Settings.ProjectSettings.CaseProjectFileName, CaseProjectFilter, "case", fileName => CaseProject.Save(AppData.Case, fileName));
            RefreshCaseRegistry();
            RefreshRecentDocuments();
            return saved;
        }

        /// <summary>
        /// Serves both the Open command and every recent-file entry. The close prompt comes first,
        /// and a cancel leaves everything as it was.
        /// </summary>
        private void OpenCaseProject(string fileName)
        {
            if (!QueryCloseCaseProject())
                return;
            // A null result shows an error and keeps the current project attached. The recent list
            // is refreshed in either case.
            BSCaseRegistry registry = CaseProject.Open(fileName);
            if (registry == null)
                ThemedMessageBox.Show("Cysavik", "The case project " + fileName + " cannot be opened.", MessageBoxButton.OK, MessageBoxImage.Error);
            else
                AttachCaseRegistry(registry);
            RefreshRecentDocuments();
        }

        /// <summary>
        /// The recent files of the settings, each opening its file; the list is filled in place,
        /// so the File menu keeps its binding.
        /// </summary>
        private void RefreshRecentDocuments()
        {
            // Created once; later calls clear and refill the same instance.
            if (recentDocuments == null)
                SetRecentDocuments(new ObservableCollection<DocumentItem>());
            recentDocuments.Clear();
            foreach (AppSettingsMRUItem item in ApplicationOptions.instance().Settings.MRUSettings.MRUFiles)
            {
                // Each entry's command captures its own file name. Every entry opens through
                // OpenCaseProject, so recent files open as case projects.
                string fileName = item.FullName;
                recentDocuments.Add(new DocumentItem() { Caption = fileName, Command = new DelegateCommand(() => OpenCaseProject(fileName)) });
            }
        }

        // Method
        private void RefreshSignalRegistry()
        {
            // For example, with Signal current and a project named "Probe", the title becomes
            // "Cysavik - Probe".
            if (CurrentModule == ModuleKind.Signal)
                Title = "Cysavik - " + SignalProject.Name;
        }

        /// <summary>
        /// The open, save and changed-flag work on the program's settings (see SignalProjectFile).
        /// </summary>
        private SignalProjectFile SignalProject => new SignalProjectFile(ApplicationOptions.instance().Settings);

        /// <summary>
        /// Same two-choice layout as the case filter.
        /// </summary>
        private const string SignalProjectFilter = "Signal projects (*.xml)|*.xml|All files (*.*)|*.*";

        internal bool QueryCloseSignalProject()
        {
            // Unlike the case prompt, this question names the project.
            return QueryCloseProject(ApplicationOptions.instance().Settings.ProjectSettings.SignalProjectIsChanged, "Save the changes to the signal project " + SignalProject.Name + "?", () => SaveSignalProject(false));
        }

        private bool SaveSignalProject(bool saveAs)
        {
            // Saves VMSignalRegistry.SignalRegistry, whereas the case save writes AppData.Case.
            // Only the title is refreshed afterwards, not the recent list.
            bool saved = SaveProject(saveAs, ApplicationOptions.instance().Settings.ProjectSettings.SignalProjectFileName, SignalProjectFilter, "signal", fileName => SignalProject.Save(VMSignalRegistry.SignalRegistry, fileName));
            RefreshSignalRegistry();
            return saved;
        }

        // Method
        private BulletinStripView FindBulletinStrip(Control control)
        {
            // The logical tree holds the strip as soon as the window's content is set; the panels
            // on the way are not Controls, so the walk goes over DependencyObjects.
            return Find(control);
            // Walks the tree depth-first and returns the first strip in child order, or null if
            // there is none.
            BulletinStripView Find(DependencyObject parent)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(parent))
                {
                    // LogicalTreeHelper.GetChildren can yield plain objects such as text. Only
                    // DependencyObjects are searched further.
                    BulletinStripView view = child as BulletinStripView ?? (child is DependencyObject d ? Find(d) : null);
                    if (view != null) return view;
                }
                return null;
            }
        }

        // Method
        internal void RemoveBulletinStrip(BulletinStripView view)
        {
            // Only the main window's own strip is removed, by its close button.
            if (IsBulletinStripOf(view, Program.MainWindow) && view.Parent is Panel panel)
                panel.Children.Remove(view);
        }

        // Method
        private bool IsBulletinStripOf(BulletinStripView view, Control control)
        {
            // Compares by reference with the first strip found under the control. A null view or
            // control gives false without a walk.
            return view != null && control != null && FindBulletinStrip(control) == view;
        }

        // Method
        private void OnPropertyChnaged_Case(object sender, PropertyChangedEventArgs e)
        {
            // Changes made inside the open case registry mark the case project as changed, just as
            // editor changes do.
            CaseProject.MarkChanged(e.PropertyName);
            RefreshCaseRegistry();
        }

        // Method
        private void OnEventChannel(object sender, LogEventArgs e)
        {
            // The settings are read on every event, so a changed hex mode or display length
            // applies to the next line.
            AppSettingsGeneral settings = ApplicationOptions.instance().Settings.GeneralSettings;
            // When ToLine returns null, nothing is printed, but a Sent event still updates the
            // counter below.
            string line = e.ToLine(settings);
            if (line != null)
            {
                // The output is the first document; its oldest lines go past ViewDisplayLength.
                ObservableCollection<string> lines = Documents[0].Lines;
                // Trims the oldest lines. For example, with ViewDisplayLength 500, the 501st line
                // removes one line. After the limit is lowered to 100, the next line removes 401
                // at once. With a limit of zero or less, every line is removed right after it is
                // added.
                lines.Add(line);
                while (lines.Count > settings.ViewDisplayLength)
                    lines.RemoveAt(0);
            }
            // Only Sent events touch the counter; for example, a SentCount of 12 shows "T : 12".
            if (e.Type == LogEventType.Sent)
                StatusCommTransInfo = "T : " + AppData.Channel.SentCount;
        }

        #region Status...
        // Field
        private StatusType statusInfoType;
        private string statusInfo;
        private string statusCommTransInfo;
        private string statusCommInfo;

        // Property
        public StatusType StatusInfoType { get => statusInfoType; set => SetProperty(ref statusInfoType, value); }

        // Property
        public string StatusInfo { get => statusInfo; set => SetProperty(ref statusInfo, value); }

        // Property
        public string StatusCommTransInfo { get => statusCommTransInfo; set => SetProperty(ref statusCommTransInfo, value); }

        // Method
        public void ClearStatusMessages()
        {
            // Sets the type back to READY and the text to empty.
            SetStatus(StatusType.READY, "");
        }

        // Method
        public void SetCommBusy(bool busy)
        {
            // Busy means the port is open: the power command then offers to switch it off.
            commBusy = busy;
            // commBusy is set first because the glyph getters read it. The glyphs are computed
            // properties, so they are notified by name to make the view read them again. For
            // example, busy true gives "Power Off", the PowerOff images and the channel's port
            // name in the status bar.
            CommandPowerCaption = busy ? "Power Off" : "Power On";
            RaisePropertyChanged(nameof(CommandPowerGlyph));
            RaisePropertyChanged(nameof(CommandPowerLargeGlyph));
            StatusCommInfo = busy ? AppData.Channel.PortName : "None";
        }

        // Property
        public string StatusCommInfo { get => statusCommInfo; set => SetProperty(ref statusCommInfo, value); }

        // Method
        public void ResetCommStatus()
        {
            // Sets only the text back to zero. The channel's SentCount is not reset here, so the
            // next Sent event shows the channel's own count.
            StatusCommTransInfo = "T : 0";
        }

        // Method
        public void AppendStatusInfo(string info)
        {
            // For example, "Saved" plus "ok" gives "Saved ok". A null or empty status takes the
            // new text alone.
            StatusInfo = string.IsNullOrEmpty(StatusInfo) ? info : StatusInfo + " " + info;
        }

        // Method
        public void SetStatus(StatusType type, string info)
        {
            // The type is set before the text, and each raises its own change.
            StatusInfoType = type;
            StatusInfo = info;
        }

        // Method
        public void RefreshCommPorts()
        {
            // The list is changed in place, so a chosen port that is still there stays chosen.
            ObservableCollection<string> names = AppStatic.SerialPortName("Not Installed");
            // Walks backwards so that RemoveAt does not shift entries still to be checked. For
            // example, [COM1, COM3] with new names [COM3, COM4] becomes [COM3, COM4]. New names
            // are added at the end, so the list need not follow the order of the names.
            for (int i = CommPorts.Count - 1; i >= 0; i--)
                if (!names.Contains(CommPorts[i]))
                    CommPorts.RemoveAt(i);
            foreach (string name in names)
                if (!CommPorts.Contains(name))
                    CommPorts.Add(name);
        }
        #endregion

        #region Communication...
        /// <summary>
        /// Filled once by initializeCommunication1. The private setters raise no change, so the
        /// view binds to these instances, and only CommPorts is edited later, in place.
        /// </summary>
        public ObservableCollection<BSStreamType> StreamTypes { get; private set; }

        public ObservableCollection<string> CommPorts { get; private set; }
        public ObservableCollection<int> CommBaudRates { get; private set; }
        public ObservableCollection<int> CommDataBits { get; private set; }
        public ObservableCollection<StopBits> CommStopBits { get; private set; }
        public ObservableCollection<Parity> CommParities { get; private set; }
        public ObservableCollection<Handshake> CommHandshakes { get; private set; }

        /// <summary>
        /// Runs first in the constructor, so the lists exist before anything binds to them or
        /// refreshes them.
        /// </summary>
        private void initializeCommunication1()
        {
            this.StreamTypes = AppStatic.StreamTypeEnum();
            this.CommPorts = AppStatic.SerialPortName("Not Installed");
            this.CommBaudRates = AppStatic.BaudRates();
            this.CommDataBits = AppStatic.DataBits();
            this.CommStopBits = AppStatic.SeralParameterEnum_StopBits();
            this.CommParities = AppStatic.SeralParameterEnum_Parity();
            this.CommHandshakes = AppStatic.SeralParameterEnum_Handshake();
        }

        #endregion

        // Property
        public ICommand CommandNewCaseProject { get; private set; }
        // Property
        public ICommand CommandNewSignalProject { get; private set; }
        // Property
        public ICommand CommandOpenCaseProject { get; private set; }
        // Property
        public ICommand CommandOpenSignalProject { get; private set; }

        // Field
        private ICommand commandCaseSave;

        // Method
        public ICommand GetCommandCaseSave()
        {
            return commandCaseSave;
        }

        // Method
        private void SetCommandCaseSave(ICommand value)
        {
            commandCaseSave = value;
        }

        // Property: GetCommandCaseSave() for bindings
        public ICommand CommandCaseSave => GetCommandCaseSave();

        // Property
        public ICommand CommandClose { get; private set; }
        // Property
        public ICommand CommandSave { get; private set; }
        // Property
        public ICommand CommandSaveAs { get; private set; }
        // Property
        public ICommand CommandSaveAll { get; private set; }
        // Property
        public ICommand CommandSettings { get; private set; }
        // Property
        public ICommand CommandExit { get; private set; }

        // Property
        public ICommand CommandPower { get; private set; }
        // Field
        private string commandPowerCaption;
        /// <summary>
        /// Holds the last value passed to SetCommBusy and decides which power glyph loads.
        /// </summary>
        private bool commBusy;
        // Property
        public string CommandPowerCaption { get => commandPowerCaption; private set => SetProperty(ref commandPowerCaption, value); }
        // Property: the glyphs are loaded only when the view reads them, so this class runs where WPF is missing (tests on Mono)
        public ImageSource CommandPowerGlyph => GetPowerGlyph("16.png");
        // Property
        public ImageSource CommandPowerLargeGlyph => GetPowerGlyph("32.png");
        // Method
        private ImageSource GetPowerGlyph(string size)
        {
            string glyph = commBusy ? "pack://application:,,,/Res/PowerOff" : "pack://application:,,,/Res/PowerOn";
            return DevExpress.Xpf.Editors.Helpers.ImageLoadHelper.GetImageFromPackUri(glyph + size, System.Reflection.Assembly.GetExecutingAssembly());
        }

        // Property
        public ICommand CommandStimulate { get; private set; }

        // Property
        public ICommand CommandStimulateLoop { get; private set; }

        // Property
        public ICommand CommandStop { get; private set; }

        // Property
        public ICommand CommandPrintHex { get; private set; }
        // Property
        public ICommand CommandClear { get; private set; }
        // Property
        public ICommand CommandPinTop { get; private set; }

        // Field
        private ICommand commandStopLoop;

        // Method
        public ICommand GetCommandStopLoop()
        {
            return commandStopLoop;
        }

        // Method
        private void SetCommandStopLoop(ICommand value)
        {
            commandStopLoop = value;
        }

        // Property: GetCommandStopLoop() for bindings
        public ICommand CommandStopLoop => GetCommandStopLoop();

        // Field
        private bool showCaseReport;
        private bool showCaseVariableView;
        // Property
        public bool ShowCaseReport { get => showCaseReport; private set => SetProperty(ref showCaseReport, value); }
        // Property
        public ICommand CommandReport { get; private set; }
        // Property
        public bool ShowCaseVariableView { get => showCaseVariableView; private set => SetProperty(ref showCaseVariableView, value); }
        // Property
        public ICommand CommandShowCaseVariableView { get; private set; }
        // Property
        public ICommand CommandCut { get; private set; }
        // Property
        public ICommand CommandCopy { get; private set; }
        // Property
        public ICommand CommandPaste { get; private set; }
        // Property
        public ICommand CommandDelete { get; private set; }
        // Property
        public ICommand CommandMoveUp { get; private set; }
        // Property
        public ICommand CommandMoveDown { get; private set; }
        // Property
        public ICommand CommandProperties { get; private set; }
        // Property
        public ICommand CommandCalculator { get; private set; }
        // Property
        public ICommand CommandCalculatorCS { get; private set; }
        // Property
        public ICommand CommandCalculatorCRC { get; private set; }
        // Property
        public ICommand CommandCalculatorDES { get; private set; }
        // Property
        public ICommand CommandCalculatorHASH { get; private set; }
        // Property
        public ICommand CommandListASCII { get; private set; }
        // Property
        public ICommand CommandConverterUnicode { get; private set; }
        // Property
        public ICommand CommandTheme { get; private set; }
        // Property
        public ICommand CommandHelp { get; private set; }
        // Property
        public ICommand CommandFeedback { get; private set; }
        // Property
        public ICommand CommandR { get; private set; }
        // Property
        public ICommand CommandAbout { get; private set; }


        // Method
        private bool CanExecute_CommandReport()
        {
            // The report is always available, whether or not a run has happened.
            return true;
        }
        //
        void OnExectue_CommandReport()
        {
            // The report shows the open project's cases with the outcomes of their last run.
            VMCaseRegistry.CaseReport = new Reporting.CaseReport(VMCaseRegistry.CaseRegistry);
            // ShowCaseReport is only ever set to true here; it raises PropertyChanged, so the
            // window's report panel shows.
            ShowCaseReport = true;
        }

        // Method
        private bool CanExecute_CommandShowCaseVariableView() { return true; }
        // Method
        private void OnExecute_CommandShowCaseVariableView()
        {
            // ShowCaseVariableView is only ever set to true here, and notifies as ShowCaseReport
            // does.
            ShowCaseVariableView = true;
        }
        // Method
        private bool CanExecute_CommandCalculator(string tabName = null) { return true; }
        // Method
        private void OnExecute_CommandCalculator(string tabName = null)
        {
            // Uses the tab from the command parameter, or "Calculator" when none is given.
            Tools.ToolsWindow.Open(tabName ?? "Calculator");
        }
        // Method
        private bool CanExecute_CommandCalculatorCS(string tabName = null) { return true; }
        // Method
        private void OnExecute_CommandCalculatorCS(string tabName = null)
        {
            // Uses the tab from the command parameter, or "CS" when none is given.
            Tools.ToolsWindow.Open(tabName ?? "CS");
        }

        // Method
        private bool CanExecute_CommandListASCII(string str) { return true; }
        // Method
        private void OnExecute_CommandListASCII(string str) { Tools.ToolsWindow.Open("ASCII"); }

        // Method
        private bool CanExecute_CommandConverterUnicode(
            ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandConverterUnicode(
            ModuleKind regMode = ModuleKind.None) { Tools.ToolsWindow.Open("Unicode"); }
        // Method
        private bool CanExecute_CommandTheme(ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandTheme(ModuleKind regMode = ModuleKind.None)
        {
            // The name is kept in the settings, saved on exit and applied again at start.
            OnExecute_CommandThemeDViolet();
            // The theme is applied before its name is stored.
            ApplicationOptions.instance().Settings.ViewSettings.ApplicationThemeName = "DarkViolet";
        }
        // Method
        private bool CanExecute_CommandHelp(ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandHelp(ModuleKind regMode = ModuleKind.None)
        {
            // The system's viewer for .html files shows the page.
            System.Diagnostics.Process.Start(HelpPage.Write());
        }

        // Method
        private bool CanExecute_CommandCut() { return GetModuleCommand(c => c.CommandCut, s => s.CommandCut)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandCut() { GetModuleCommand(c => c.CommandCut, s => s.CommandCut)?.Execute(null); }
        // Method
        private bool CanExecute_CommandCopy() { return GetModuleCommand(c => c.CommandCopy, s => s.CommandCopy)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandCopy() { GetModuleCommand(c => c.CommandCopy, s => s.CommandCopy)?.Execute(null); }
        // Method
        private bool CanExecute_CommandPaste() { return GetModuleCommand(c => c.CommandPaste, s => s.CommandPaste)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandPaste() { GetModuleCommand(c => c.CommandPaste, s => s.CommandPaste)?.Execute(null); }
        // Method
        private bool CanExecute_CommandDelete() { return GetModuleCommand(c => c.CommandDelete, s => s.CommandDelete)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandDelete() { GetModuleCommand(c => c.CommandDelete, s => s.CommandDelete)?.Execute(null); }
        // Method
        private bool CanExecute_CommandMoveUp() { return GetModuleCommand(c => c.CommandMoveUp, s => s.CommandMoveUp)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandMoveUp() { GetModuleCommand(c => c.CommandMoveUp, s => s.CommandMoveUp)?.Execute(null); }
        // Method
        private bool CanExecute_CommandMoveDown() { return GetModuleCommand(c => c.CommandMoveDown, s => s.CommandMoveDown)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandMoveDown() { GetModuleCommand(c => c.CommandMoveDown, s => s.CommandMoveDown)?.Execute(null); }
        // Method
        private bool CanExecute_CommandProperties() { return GetModuleCommand(c => c.CommandProperties, s => s.CommandProperties)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandProperties() { GetModuleCommand(c => c.CommandProperties, s => s.CommandProperties)?.Execute(null); }

        // Method
        private bool CanExecute_CommandPower() { return true; }
        // Method
        void OnExecute_CommandPower()
        {
            // Toggles the port: an open channel is closed, and a closed one is opened with the
            // CommSettings from the settings.
            Channel channel = AppData.Channel;
            try
            {
                if (channel.IsOpen)
                    channel.Close();
                else
                {
                    channel.Open(ApplicationOptions.instance().Settings.CommSettings);
                    // Reached only when Open does not throw, so the counter text resets only after
                    // a successful open.
                    ResetCommStatus();
                }
            }
            catch (Exception ex)
            {
                // Settings the port refuses (no port chosen, a bad rate) leave it closed, and so does
                // a port that fails while closing.
                SetStatus(StatusType.ERROR, ex.Message);
            }
            // The button follows channel.IsOpen after the attempt, so it shows the real state even
            // after an error. For example, a failed open leaves "Power On" and "None".
            SetCommBusy(channel.IsOpen);
        }
        // Method
        private bool CanExecute_CommandStimulate()
        {
            // Running is enabled only when the current module's command allows it. In module None
            // this is always false.
            return GetModuleCommand(c => c.CommandStimulate, s => s.CommandStimulate)?.CanExecute(null) == true;
        }
        // Method
        private void OnExecute_CommandStimulate() { GetModuleCommand(c => c.CommandStimulate, s => s.CommandStimulate)?.Execute(null); }
        // Method
        private bool CanExecute_CommandStimulateLoop() { return GetModuleCommand(c => c.CommandStimulateLoop, s => s.CommandStimulateLoop)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandStimulateLoop() { GetModuleCommand(c => c.CommandStimulateLoop, s => s.CommandStimulateLoop)?.Execute(null); }
        // Method
        private bool CanExecute_CommandStop() { return GetModuleCommand(c => c.CommandStop, s => s.CommandStop)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandStop() { GetModuleCommand(c => c.CommandStop, s => s.CommandStop)?.Execute(null); }
        // Method: a loop stops through the module's Stop
        private bool CanExecute_CommandStopLoop() { return GetModuleCommand(c => c.CommandStop, s => s.CommandStop)?.CanExecute(null) == true; }
        // Method
        private void OnExecute_CommandStopLoop() { GetModuleCommand(c => c.CommandStop, s => s.CommandStop)?.Execute(null); }
        // Method
        private bool CanExecute_CommandPrintHex() { return true; }
        // Method
        private void OnExecue_CommandPrintHex()
        {
            // Lines printed from now on follow the new setting.
            AppSettingsGeneral settings = ApplicationOptions.instance().Settings.GeneralSettings;
            // Flips the flag in the shared settings object, which is saved along with the rest of
            // the settings.
            settings.ViewPrintHex = !settings.ViewPrintHex;
        }
        // Method
        private bool CanExecute_CommandClear() { return true; }
        // Method
        private void OnExecute_CommandClear()
        {
            // Empties the output pane and resets the status type and text. The sent counter text
            // is kept.
            Documents[0].Lines.Clear();
            ClearStatusMessages();
        }
        // Method
        private bool CanExecute_CommandPinTop() { return true; }
        // Method
        private void OnExecute_CommandPinTop() { Topmost = !Topmost; }

        // Method
        private bool CanExecute_CommandNewCaseProject() { return true; }
        // Method
        private void OnExecute_CommandNewCaseProject()
        {
            // A new project replaces the current one only after the close prompt allows it, and
            // the attach switches the window to the Case module.
            if (QueryCloseCaseProject())
                AttachCaseRegistry(CaseProject.New());
        }
        // Method
        private bool CanExecute_CommandNewSignalProject() { return true; }
        // Method
        private void OnExecute_CommandNewSignalProject()
        {
            // Cancelling the prompt keeps the current signal project and module.
            if (!QueryCloseSignalProject())
                return;
            // AttachSignalRegistry does not change the module, so the switch comes first. The
            // attach's refresh then shows the new project's name.
            CurrentModule = ModuleKind.Signal;
            AttachSignalRegistry(SignalProject.New());
        }
        // Method
        private bool CanExecute_CommandOpenCaseProject() { return true; }
        // Method
        private void OnExecute_CommandOpenCaseProject()
        {
            // A cancelled dialog does nothing. OpenCaseProject prompts about unsaved changes only
            // after a file is chosen.
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog() { Filter = CaseProjectFilter };
            if (dialog.ShowDialog() == true)
                OpenCaseProject(dialog.FileName);
        }
        // Method
        private bool CanExecute_CommandOpenSignalProject() { return true; }
        // Method
        private void OnExecute_CommandOpenSignalProject()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog() { Filter = SignalProjectFilter };
            // The file is chosen before the prompt. Because of short-circuiting, a cancelled
            // dialog asks nothing.
            if (dialog.ShowDialog() != true || !QueryCloseSignalProject())
                return;
            BSSignalRegistry registry = SignalProject.Open(dialog.FileName);
            // A failed open leaves both the current project and the module unchanged.
            if (registry == null)
            {
                ThemedMessageBox.Show("Cysavik", "The signal project " + dialog.FileName + " cannot be opened.", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            CurrentModule = ModuleKind.Signal;
            AttachSignalRegistry(registry);
        }
        // Method
        private bool CanExecute_CommandCaseSave() { return true; }
        // Method
        private void OnExecute_CommandCaseSave() { SaveCaseProject(false); }

        // Method
        private bool CanExecute_CommandClose() { return true; }
        // Method
        private void OnExecute_CommandClose()
        {
            // Closing leaves an empty project without a file, so nothing reopens at the next start.
            if (CurrentModule == ModuleKind.Case && QueryCloseCaseProject())
                AttachCaseRegistry(CaseProject.New());
            // Each branch tests CurrentModule anew. The case branch leaves the module at Case, so
            // only one project is closed per call.
            if (CurrentModule == ModuleKind.Signal && QueryCloseSignalProject())
                AttachSignalRegistry(SignalProject.New());
        }
        // Method
        private bool CanExecute_CommandSave() { return true; }
        // Method
        private void OnExecute_CommandSave()
        {
            // Saves the current module's project to its file. In module None nothing happens.
            if (CurrentModule == ModuleKind.Case)
                SaveCaseProject(false);
            if (CurrentModule == ModuleKind.Signal)
                SaveSignalProject(false);
        }
        // Method
        private bool CanExecute_CommandSaveAs() { return true; }
        // Method
        private void OnExecute_CommandSaveAs()
        {
            // Save As always asks for a file, even when the project already has one.
            if (CurrentModule == ModuleKind.Case)
                SaveCaseProject(true);
            if (CurrentModule == ModuleKind.Signal)
                SaveSignalProject(true);
        }
        // Method
        private bool CanExecute_CommandSaveAll() { return true; }
        // Method
        private void OnExecute_CommandSaveAll()
        {
            // Saves every changed project, whichever module is current. A changed project without
            // a file opens a save dialog.
            if (ApplicationOptions.instance().Settings.ProjectSettings.CaseProjectIsChanged)
                SaveCaseProject(false);
            if (ApplicationOptions.instance().Settings.ProjectSettings.SignalProjectIsChanged)
                SaveSignalProject(false);
        }
        // Method
        private bool CanExecute_CommandSettings() { return true; }
        // Method
        private void OnExecute_CommandSettings()
        {
            // OK has written the views into the program's settings, which are saved at once.
            // Cancel keeps what the check boxes and the browse button already wrote, as the window
            // documents.
            ApplicationOptions options = ApplicationOptions.instance();
            // The window edits the same settings object directly. It is saved only after OK, and a
            // failed save is logged as a warning.
            SettingsWindows.SettingsWindow window = new SettingsWindows.SettingsWindow() { Owner = Application.Current.MainWindow, Settings = options.Settings };
            if (window.ShowDialog() == true && !options.Save())
                LogHelper.WriteLog(ErrorLevel.Warning, "failed: MainViewModel.OnExecute_CommandSettings()::ApplicationOptions.Save()");
        }
        // Method
        private bool CanExecute_CommandExit() { return true; }
        // Method
        private void OnExecute_CommandExit()
        {
            // Closing the main window ends the program; Program.Main then saves the settings.
            Application.Current.MainWindow?.Close();
        }

        // Method
        private bool CanExecute_CommandCalculatorCRC() { return true; }
        // Method
        private void OnExecute_CommandCalculatorCRC() { Tools.ToolsWindow.Open("CRC"); }
        // Method
        private bool CanExecute_CommandCalculatorDES() { return true; }
        // Method
        private void OnExecute_CommandCalculatorDES() { Tools.ToolsWindow.Open("DES"); }
        // Method
        private bool CanExecute_CommandCalculatorHASH() { return true; }
        // Method
        private void OnExecute_CommandCalculatorHASH() { Tools.ToolsWindow.Open("HASH"); }
        // Method
        private bool CanExecute_CommandAbout() { return true; }
        // Method
        private void OnExecute_CommandAbout()
        {
            // Opens the About window modally, owned by Program.MainWindow.
            new LogoPanel.AboutWindow { Owner = Program.MainWindow }.ShowDialog();
        }
        // Method
        private bool CanExecute_CommandFeedback() { return true; }
        // Method
        private void OnExecute_CommandFeedback()
        {
            // Each opening gets a new Feedback object as its DataContext.
            new FeedbackDialogs.FeedbackWindow { Owner = Program.MainWindow, DataContext = new Ralderel.PSupport.Feedback() }.ShowDialog();
        }
        // Method
        private bool CanExecute_CommandR() { return true; }
        // Method
        private void OnExecute_CommandR()
        {
            // Opens LicenseActivationWindow modally, owned by Program.MainWindow.
            new LicenseActivation.LicenseActivationWindow { Owner = Program.MainWindow }.ShowDialog();
        }

        private void OnExecute_CommandStopProject() { }

        // Method
        internal void OnExecute_CommandThemeDViolet()
        {
            // Sets the DevExpress theme first, then replaces the application's merged resources.
            // Clear drops every dictionary merged earlier, leaving only the DarkViolet Theme.xaml
            // added below.
            ApplicationThemeHelper.ApplicationThemeName = Theme.Office2019ColorfulName;

            Application.Current.Resources.MergedDictionaries.Clear();
            ResourceDictionary resourceDictionary = new ResourceDictionary() { Source = new Uri($"pack://application:,,,/Themes/DarkViolet/Theme.xaml") };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        private bool CanExecute_CommandCaseProperty(string str) { return true; }
    }

}
