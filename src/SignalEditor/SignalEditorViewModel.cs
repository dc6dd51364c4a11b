/*
 * View model for an editor of an ordered list of signals belonging to a signal project. Commands
 * edit the list in place: they insert, remove, move, replace or re-flag entries, keep
 * SelectedSignal on the entry just touched, and raise a "Signals" notification after each change.
 * A static clipboard holds clones of signals between editors. Running the signals is handed to a
 * Processor that must be assigned from outside; until then the run and stop commands stay
 * disabled.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using DevExpress.Mvvm;

using Cysavik.Kernel;
using SignalProcessing;

namespace SignalEditor
{
    /// <summary>
    /// Each command pairs with an OnCanExecute and an OnExecute method below; a command is enabled
    /// when it has something to work on (a selection, a clipboard, an open channel for a run).
    /// </summary>
    internal class SignalEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Unlike the other commands, this one is reached only through GetRefreshCommand and
        /// SetRefreshCommand rather than a property.
        /// </summary>
        private ICommand refreshCommand;

        /// <summary>
        /// Shared by all instances, so a signal copied in one editor can be pasted in another.
        /// </summary>
        private static BSSignal clipboard;

        private BSSignalRegistry signalRegistry;
        private BSSignal selectedSignal;

        public SignalEditorViewModel()
        {
            // Goes through the setter, so Signals and the selection are initialised before any
            // command can query them.
            SignalRegistry = new BSSignalRegistry();
            CommandAdd = new DelegateCommand(OnExecuteAdd, OnCanExecuteAdd);
            CommandImport = new DelegateCommand(OnExecuteImport, OnCanExecuteImport);
            CommandCut = new DelegateCommand(OnExecuteCut, OnCanExecuteCut);
            CommandCopy = new DelegateCommand(OnExecuteCopy, OnCanExecuteCopy);
            CommandPaste = new DelegateCommand(OnExecutePaste, OnCanExecutePaste);
            CommandDelete = new DelegateCommand(OnExecuteDelete, OnCanExecuteDelete);
            CommandMoveUp = new DelegateCommand(OnExecuteMoveUp, OnCanExecuteMoveUp);
            CommandMoveDown = new DelegateCommand(OnExecuteMoveDown, OnCanExecuteMoveDown);
            CommandCheckAll = new DelegateCommand(OnExecuteCheckAll, OnCanExecuteCheckAll);
            CommandUncheckAll = new DelegateCommand(OnExecuteUncheckAll, OnCanExecuteUncheckAll);
            CommandStimulate = new DelegateCommand(OnExecuteStimulate, OnCanExecuteStimulate);
            SetRefreshCommand(new DelegateCommand(OnExecuteRefresh, OnCanExecuteRefresh));
            CommandStimulateLoop = new DelegateCommand(OnExecuteStimulateLoop, OnCanExecuteStimulateLoop);
            CommandStop = new DelegateCommand(OnExecuteStop, OnCanExecuteStop);
            CommandProperties = new DelegateCommand(OnExecuteProperties, OnCanExecuteProperties);
        }

        /// <summary>
        /// The project being edited; Signals follows it. Only this assignment raises
        /// "SignalRegistry"; every edit of the signals raises "Signals", which marks the project
        /// changed.
        /// </summary>
        public BSSignalRegistry SignalRegistry
        {
            get { return signalRegistry; }
            set
            {
                signalRegistry = value;
                // A null value throws here, before any field other than signalRegistry has
                // changed.
                Signals = value.Signals;
                // The field is written directly rather than through SetProperty, and both
                // notifications are raised explicitly. A selection from the previous list would
                // not belong to the new one.
                selectedSignal = null;
                RaisePropertyChanged(nameof(SignalRegistry));
                RaisePropertyChanged(nameof(SelectedSignal));
            }
        }
        /// <summary>
        /// Assigned only by the SignalRegistry setter; its own setter raises no notification.
        /// </summary>
        public ObservableCollection<BSSignal> Signals { get; private set; }
        public BSSignal SelectedSignal { get => selectedSignal; set => SetProperty(ref selectedSignal, value); }

        /// <summary>
        /// While null, Stimulate, StimulateLoop and Stop all report they cannot execute.
        /// </summary>
        public SignalProcessor Processor { get; set; }

        public ICommand CommandAdd { get; private set; }
        public ICommand CommandImport { get; private set; }
        public ICommand CommandCut { get; private set; }
        public ICommand CommandCopy { get; private set; }
        public ICommand CommandPaste { get; private set; }
        public ICommand CommandDelete { get; private set; }
        public ICommand CommandMoveUp { get; private set; }
        public ICommand CommandMoveDown { get; private set; }
        public ICommand CommandCheckAll { get; private set; }
        public ICommand CommandUncheckAll { get; private set; }
        public ICommand CommandStimulate { get; private set; }

        public ICommand GetRefreshCommand()
        {
            return refreshCommand;
        }

        private void SetRefreshCommand(ICommand command)
        {
            refreshCommand = command;
        }

        public ICommand CommandStimulateLoop { get; private set; }
        public ICommand CommandStop { get; private set; }
        public ICommand CommandProperties { get; private set; }


        /// <summary>
        /// Puts the signal after the selected one, or last, selects it and reports the edit.
        /// </summary>
        private void Insert(BSSignal signal)
        {
            // Example: with 5 signals and the one at index 2 selected, the new signal goes to
            // index 3; with nothing selected it goes to index 5, the end. If the selection is not
            // in the list, IndexOf gives -1 and the signal goes to index 0.
            Signals.Insert(SelectedSignal == null ? Signals.Count : Signals.IndexOf(SelectedSignal) + 1, signal);
            SelectedSignal = signal;
            // The collection reports the insertion itself; this extra notification is the edit
            // report that other code listens for.
            RaisePropertyChanged(nameof(Signals));
        }

        /// <summary>
        /// Adds clones of the signals of another signal project file after the selection; false
        /// when the file cannot be loaded.
        /// </summary>
        public bool Import(string fileName)
        {
            // A null result is treated as a load failure.
            BSSignalRegistry registry = BSSignalRegistrySerializer.Load(fileName);
            if (registry == null)
                return false;
            // Insert selects each clone, so the next one lands after it and the file's order is
            // kept. Example: selection at index 1, importing A then B puts A at 2 and B at 3.
            foreach (BSSignal signal in registry.Signals)
                Insert(signal.Clone());
            return true;
        }

        private bool OnCanExecuteAdd()
        {
            return true;
        }

        private void OnExecuteAdd()
        {
            // The number comes from the current count, so names can repeat. Example: after
            // deleting Signal1 from Signal1 and Signal2, the count is 1 and the next signal is
            // again named Signal2.
            Insert(new BSSignal() { Name = "Signal" + (Signals.Count + 1), DataFormat = BSSignalFormat.Hex, Data = "", Active = true });
        }

        private bool OnCanExecuteImport()
        {
            return true;
        }

        private void OnExecuteImport()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog() { Filter = "Signal projects (*.xml)|*.xml|All files (*.*)|*.*" };
            // ShowDialog returns a nullable bool, so cancelling skips the import. The message
            // appears only when a file was chosen and Import returned false.
            if (dialog.ShowDialog() == true && !Import(dialog.FileName))
                DevExpress.Xpf.Core.ThemedMessageBox.Show("Cysavik", "The signals of " + dialog.FileName + " cannot be imported.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }

        private bool OnCanExecuteCut()
        {
            return SelectedSignal != null;
        }

        private void OnExecuteCut()
        {
            // Copy must run first, because Delete moves the selection to another signal.
            OnExecuteCopy();
            OnExecuteDelete();
        }

        private bool OnCanExecuteCopy()
        {
            return SelectedSignal != null;
        }

        private void OnExecuteCopy()
        {
            // Cloning here means later edits to the source signal do not change what gets pasted.
            clipboard = SelectedSignal.Clone();
        }

        private bool OnCanExecutePaste()
        {
            return clipboard != null;
        }

        private void OnExecutePaste()
        {
            // Each paste inserts a fresh clone. Inserting the clipboard object itself twice would
            // put one object in the list twice, and IndexOf would always find the first.
            Insert(clipboard.Clone());
        }

        private bool OnCanExecuteDelete()
        {
            return SelectedSignal != null;
        }

        /// <summary>
        /// The signal that takes the deleted one's place, else the one before it, is selected.
        /// </summary>
        private void OnExecuteDelete()
        {
            int index = Signals.IndexOf(SelectedSignal);
            Signals.RemoveAt(index);
            // Example with three signals: deleting index 1 selects the former index 2. Deleting
            // index 2 finds nothing at index 2 and selects the new last signal, index 1. Deleting
            // the only signal clears the selection.
            SelectedSignal = Signals.ElementAtOrDefault(index) ?? Signals.LastOrDefault();
            RaisePropertyChanged(nameof(Signals));
        }

        private bool OnCanExecuteMoveUp()
        {
            // Keeps index - 1 in range for Move.
            return SelectedSignal != null && Signals.IndexOf(SelectedSignal) > 0;
        }

        private void OnExecuteMoveUp()
        {
            int index = Signals.IndexOf(SelectedSignal);
            // Move keeps the same object, so the selection follows it without being reassigned.
            Signals.Move(index, index - 1);
            RaisePropertyChanged(nameof(Signals));
        }

        private bool OnCanExecuteMoveDown()
        {
            // Keeps index + 1 in range for Move.
            return SelectedSignal != null && Signals.IndexOf(SelectedSignal) < Signals.Count - 1;
        }

        private void OnExecuteMoveDown()
        {
            int index = Signals.IndexOf(SelectedSignal);
            Signals.Move(index, index + 1);
            RaisePropertyChanged(nameof(Signals));
        }

        private bool OnCanExecuteCheckAll()
        {
            // On an empty list, both CheckAll and UncheckAll are disabled.
            return Signals.Any(s => !s.Active);
        }

        private void OnExecuteCheckAll()
        {
            SetActive(true);
        }

        private bool OnCanExecuteUncheckAll()
        {
            return Signals.Any(s => s.Active);
        }

        private void OnExecuteUncheckAll()
        {
            SetActive(false);
        }

        private void SetActive(bool active)
        {
            // Every signal is set, including those already at the value, and one notification
            // follows the loop.
            foreach (BSSignal signal in Signals)
                signal.Active = active;
            RaisePropertyChanged(nameof(Signals));
        }

        private bool OnCanExecuteStimulate()
        {
            // At least one signal must be active. StimulateLoop uses this same test.
            return Processor != null && Processor.CanStart && Signals.Any(s => s.Active);
        }

        private void OnExecuteStimulate()
        {
            // The whole collection is passed. The only difference from StimulateLoop is the false
            // flag.
            Processor.Start(Signals, false);
        }

        private bool OnCanExecuteRefresh()
        {
            return true;
        }

        /// <summary>
        /// Shows the project's signals again, e.g. after the project was changed outside the editor.
        /// </summary>
        private void OnExecuteRefresh()
        {
            // Assigning the property to itself is deliberate: it re-reads Signals, clears the
            // selection and raises both notifications.
            SignalRegistry = SignalRegistry;
        }

        private bool OnCanExecuteStimulateLoop()
        {
            return OnCanExecuteStimulate();
        }

        private void OnExecuteStimulateLoop()
        {
            Processor.Start(Signals, true);
        }

        private bool OnCanExecuteStop()
        {
            // Depends only on the processor running, not on the signals or the selection.
            return Processor != null && Processor.IsRunning;
        }

        private void OnExecuteStop()
        {
            Processor.Stop();
        }

        private bool OnCanExecuteProperties()
        {
            return SelectedSignal != null;
        }

        /// <summary>
        /// The dialog edits a copy; OK puts the copy in the signal's place.
        /// </summary>
        private void OnExecuteProperties()
        {
            BSSignal signal = SelectedSignal.Clone();
            // Cancel or closing the dialog leaves the original signal untouched, since only the
            // clone was edited. Owner stays null when there is no current application.
            if (new SignalPropertiesWindow() { DataContext = signal, Owner = System.Windows.Application.Current?.MainWindow }.ShowDialog() != true)
                return;
            // Replacing through the indexer swaps in the edited clone. The old object is then out
            // of the list, so the selection is moved to the clone.
            Signals[Signals.IndexOf(SelectedSignal)] = signal;
            SelectedSignal = signal;
            RaisePropertyChanged(nameof(Signals));
        }
    }
}
