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
    /// View model behind the main window: open and recent documents, status bar texts, serial-port
    /// choice lists and the ICommand properties for file, edit, run and tool actions.
    /// </summary>
    class MainViewModel : ViewModelBase
    {
        // Property
        public AppData AppData { get; }

        // Method
        public bool IsReady()
        {
            return true;
        }

        /// <summary>
        /// The value is fixed at true, so a window bound to it always stays above other windows.
        /// </summary>
        public bool Topmost => true;

        // Property
        public string Title { get; }

        // Property
        public ModuleKind CurrentModule { get; private set; }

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
            // Documents is backed by its own field, separate from documentList, so GetDocuments()
            // and Documents can return different collections.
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
            return recentDocuments;
        }

        // Method
        private void SetRecentDocuments(ObservableCollection<DocumentItem> value)
        {
            recentDocuments = value;
        }

        // Method
        void OnVMCaseRegistryChanged()
        {
            // Each call adds one more handler without removing any, so calling this twice for the
            // same VMCaseRegistry delivers every change twice. A null VMCaseRegistry throws here.
            VMCaseRegistry.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChnaged_VMCaseRegistry);
        }
        void OnVMSignalRegistryChanged()
        {
            // Each call adds one more handler without removing any, so calling this twice for the
            // same VMSignalRegistry delivers every change twice. A null VMSignalRegistry throws
            // here.
            VMSignalRegistry.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged_VMSignalRegistry);
        }
        void OnModuleChangeSourceChanged()
        {
        }

        /// <summary>
        /// The order matters: the serial choice lists are filled first, the status texts are set
        /// next, the instance is published through Thread.currentMainViewModel, and only then is
        /// AppData created and subscribed to.
        /// </summary>
        public MainViewModel()
        {
            initializeCommunication1();
            initializeCommunication2();
            // This blocks the constructing thread for half a second before any status text is set;
            // when that is the UI thread, the window stays unresponsive for that time.
            System.Threading.Thread.Sleep(500);

            StatusInfoType = StatusType.READY;
            StatusInfo = "Hello, Good Day!";
            StatusCommTransInfo = "T : 0";
            StatusCommInfo = "None";

            // The instance is published before AppData exists, so code that reaches it through
            // Thread.currentMainViewModel during the rest of this constructor sees AppData as
            // null.
            Thread.currentMainViewModel = this;

            AppData = new AppData();

            // AppData must be created before these subscriptions; subscribing first would throw
            // NullReferenceException on AppData.
            AppData.Case.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChnaged_Case);
            AppData.Channel.OnEventChannel += OnEventChannel;

            // A failed options load is logged as a warning and construction continues, so the
            // window still opens when the options cannot be read.
            if (!ApplicationOptions.instance().Load()) LogHelper.WriteLog(ErrorLevel.Warning, "failed: MainViewModel.Load()::ApplicationOptions.Load()");
        }

        // Method
        private void initializeCommunication2()
        {
        }

        // Method
        private void OnPropertyChnaged_VMCaseRegistry(object sender, PropertyChangedEventArgs e)
        {
        }

        // Method
        private void OnPropertyChanged_VMSignalRegistry(object sender, PropertyChangedEventArgs e)
        {
        }

        // Method
        private void AttachCaseRegistry(BSCaseRegistry caseRegistry)
        {
        }

        // Method
        private void AttachSignalRegistry(BSSignalRegistry signalRegistry)
        {
        }

        // Method
        private void RefreshCaseRegistry()
        {
        }

        // Method
        private void RefreshSignalRegistry()
        {
        }

        // Method
        private BulletinStripView FindBulletinStrip(Control control)
        {
            return null;
        }

        // Method
        private void RemoveBulletinStrip(BulletinStripView view)
        {
        }

        // Method
        private bool IsBulletinStripOf(BulletinStripView view, Control control)
        {
            return true;
        }

        // Method
        private void OnPropertyChnaged_Case(object sender, PropertyChangedEventArgs e)
        {
        }

        // Method
        private void OnEventChannel(object sender, LogEventArgs e)
        {
        }

        #region Status...
        // Property
        public StatusType StatusInfoType { get; set; }

        // Property
        public string StatusInfo { get; set; }

        // Property
        public string StatusCommTransInfo { get; set; }

        // Method
        public void ClearStatusMessages()
        {
        }

        // Method
        public void SetCommBusy(bool busy)
        {
        }

        // Property
        public string StatusCommInfo { get; set; }

        // Method
        public void ResetCommStatus()
        {
        }

        // Method
        public void AppendStatusInfo(string info)
        {
        }

        // Method
        public void SetStatus(StatusType type, string info)
        {
        }

        // Method
        public void RefreshCommPorts()
        {
        }
        #endregion

        #region Communication...
        public ObservableCollection<BSStreamType> StreamTypes { get; private set; }

        public ObservableCollection<string> CommPorts { get; private set; }
        public ObservableCollection<int> CommBaudRates { get; private set; }
        public ObservableCollection<int> CommDataBits { get; private set; }
        public ObservableCollection<StopBits> CommStopBits { get; private set; }
        public ObservableCollection<Parity> CommParities { get; private set; }
        public ObservableCollection<Handshake> CommHandshakes { get; private set; }

        /// <summary>
        /// The choice lists are assigned once, from the constructor. They are auto-properties that
        /// raise no change notification, so replacing one later would not reach bindings that have
        /// already read it.
        /// </summary>
        private void initializeCommunication1()
        {
            this.StreamTypes = AppStatic.StreamTypeEnum();
            // The string is handed to AppStatic.SerialPortName together with the request for port
            // names.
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
        // Property
        public string CommandPowerCaption { get; private set; }
        // Property
        public ImageSource CommandPowerGlyph { get; private set; }
        // Property
        public ImageSource CommandPowerLargeGlyph { get; private set; }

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

        // Property
        public bool ShowCaseReport { get; private set; }
        // Property
        public ICommand CommandReport { get; private set; }
        // Property
        public bool ShowCaseVariableView { get; private set; }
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
            return true;
        }
        //
        void OnExectue_CommandReport()
        {
            // ShowCaseReport is only ever set to true here. It is an auto-property that raises no
            // change notification, so a binding does not see this change on its own.
            ShowCaseReport = true;
        }

        // Method
        private bool CanExecute_CommandShowCaseVariableView() { return true; }
        // Method
        private void OnExecute_CommandShowCaseVariableView()
        {
            // ShowCaseVariableView is only ever set to true here, with no change notification, as
            // with ShowCaseReport.
            ShowCaseVariableView = true;
        }
        // Method
        private bool CanExecute_CommandCalculator(string tabName = null) { return true; }
        // Method
        private void OnExecute_CommandCalculator(string tabName = null)
        {
        }
        // Method
        private bool CanExecute_CommandCalculatorCS(string tabName = null) { return true; }
        // Method
        private void OnExecute_CommandCalculatorCS(string tabName = null)
        {
        }

        // Method
        private bool CanExecute_CommandListASCII(string str) { return true; }
        // Method
        private void OnExecute_CommandListASCII(string str) { }

        // Method
        private bool CanExecute_CommandConverterUnicode(
            ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandConverterUnicode(
            ModuleKind regMode = ModuleKind.None) { }
        // Method
        private bool CanExecute_CommandTheme(ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandTheme(ModuleKind regMode = ModuleKind.None) { }
        // Method
        private bool CanExecute_CommandHelp(ModuleKind regMode = ModuleKind.None) { return true; }
        // Method
        private void OnExecute_CommandHelp(ModuleKind regMode = ModuleKind.None) { }

        // Method
        private bool CanExecute_CommandCut() { return true; }
        // Method
        private void OnExecute_CommandCut() { }
        // Method
        private bool CanExecute_CommandCopy() { return true; }
        // Method
        private void OnExecute_CommandCopy() { }
        // Method
        private bool CanExecute_CommandPaste() { return true; }
        // Method
        private void OnExecute_CommandPaste() { }
        // Method
        private bool CanExecute_CommandDelete() { return true; }
        // Method
        private void OnExecute_CommandDelete() { }
        // Method
        private bool CanExecute_CommandMoveUp() { return true; }
        // Method
        private void OnExecute_CommandMoveUp() { }
        // Method
        private bool CanExecute_CommandMoveDown() { return true; }
        // Method
        private void OnExecute_CommandMoveDown() { }
        // Method
        private bool CanExecute_CommandProperties() { return true; }
        // Method
        private void OnExecute_CommandProperties() { }

        // Method
        private bool CanExecute_CommandPower() { return true; }
        // Method
        void OnExecute_CommandPower() { }
        // Method
        private bool CanExecute_CommandStimulate()
        {
            return true;
        }
        // Method
        private void OnExecute_CommandStimulate() { }
        // Method
        private bool CanExecute_CommandStimulateLoop() { return true; }
        // Method
        private void OnExecute_CommandStimulateLoop() { }
        // Method
        private bool CanExecute_CommandStop() { return true; }
        // Method
        private void OnExecute_CommandStop() { }
        // Method
        private bool CanExecute_CommandStopLoop() { return true; }
        // Method
        private void OnExecute_CommandStopLoop() { }
        // Method
        private bool CanExecute_CommandPrintHex() { return true; }
        // Method
        private void OnExecue_CommandPrintHex() { }
        // Method
        private bool CanExecute_CommandClear() { return true; }
        // Method
        private void OnExecute_CommandClear() { }
        // Method
        private bool CanExecute_CommandPinTop() { return true; }
        // Method
        private void OnExecute_CommandPinTop() { }

        // Method
        private bool CanExecute_CommandNewCaseProject() { return true; }
        // Method
        private void OnExecute_CommandNewCaseProject() { }
        // Method
        private bool CanExecute_CommandNewSignalProject() { return true; }
        // Method
        private void OnExecute_CommandNewSignalProject() { }
        // Method
        private bool CanExecute_CommandOpenCaseProject() { return true; }
        // Method
        private void OnExecute_CommandOpenCaseProject() { }
        // Method
        private bool CanExecute_CommandOpenSignalProject() { return true; }
        // Method
        private void OnExecute_CommandOpenSignalProject() { }
        // Method
        private bool CanExecute_CommandCaseSave() { return true; }
        // Method
        private void OnExecute_CommandCaseSave() { }

        // Method
        private bool CanExecute_CommandClose() { return true; }
        // Method
        private void OnExecute_CommandClose() { }
        // Method
        private bool CanExecute_CommandSave() { return true; }
        // Method
        private void OnExecute_CommandSave() { }
        // Method
        private bool CanExecute_CommandSaveAs() { return true; }
        // Method
        private void OnExecute_CommandSaveAs() { }
        // Method
        private bool CanExecute_CommandSaveAll() { return true; }
        // Method
        private void OnExecute_CommandSaveAll() { }
        // Method
        private bool CanExecute_CommandSettings() { return true; }
        // Method
        private void OnExecute_CommandSettings() { }
        // Method
        private bool CanExecute_CommandExit() { return true; }
        // Method
        private void OnExecute_CommandExit() { }

        // Method
        private bool CanExecute_CommandCalculatorCRC() { return true; }
        // Method
        private void OnExecute_CommandCalculatorCRC() { }
        // Method
        private bool CanExecute_CommandCalculatorDES() { return true; }
        // Method
        private void OnExecute_CommandCalculatorDES() { }
        // Method
        private bool CanExecute_CommandCalculatorHASH() { return true; }
        // Method
        private void OnExecute_CommandCalculatorHASH() { }
        // Method
        private bool CanExecute_CommandAbout() { return true; }
        // Method
        private void OnExecute_CommandAbout() { }

        private void OnExecute_CommandStopProject() { }

        // Method
        void OnExecute_CommandThemeDViolet()
        {
            // The DevExpress theme name is set before the custom resources are swapped, so the
            // DevExpress controls and the window resources switch in the same call.
            ApplicationThemeHelper.ApplicationThemeName = Theme.Office2019ColorfulName;

            // Clearing removes every merged dictionary held by the application, including any
            // added at startup, not only a previous theme file; only the DarkViolet dictionary
            // remains afterwards.
            Application.Current.Resources.MergedDictionaries.Clear();
            // The pack URI points to Themes/DarkViolet/Theme.xaml in the application assembly.
            // Setting Source loads the resource immediately, so a missing or malformed file throws
            // here, after the dictionaries were already cleared.
            ResourceDictionary resourceDictionary = new ResourceDictionary() { Source = new Uri($"pack://application:,,,/Themes/DarkViolet/Theme.xaml") };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        private bool CanExecute_CommandCaseProperty(string str) { return true; }
    }

}
