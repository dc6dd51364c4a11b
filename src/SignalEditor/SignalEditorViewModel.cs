using System.Collections.ObjectModel;
using System.Windows.Input;

using DevExpress.Mvvm;

using Cysavik.Kernel;
using SignalProcessing;

namespace SignalEditor
{
    /// <summary>
    /// Each command pairs with an OnCanExecute and an OnExecute method below; every OnCanExecute
    /// returns true, so no command is ever disabled by its own state.
    /// </summary>
    internal class SignalEditorViewModel : ViewModelBase
    {
        private ICommand refreshCommand;

        public SignalEditorViewModel()
        {
        }

        /// <summary>
        /// Plain auto-property with a public setter, so any caller may swap the registry without
        /// notifying bound views.
        /// </summary>
        public BSSignalRegistry SignalRegistry { get; set; }
        /// <summary>
        /// Only this class can replace the collection; views follow added or removed signals
        /// through the collection's own change events.
        /// </summary>
        public ObservableCollection<BSSignal> Signals { get; private set; }
        /// <summary>
        /// Plain auto-property: assigning it raises no change notification from ViewModelBase, so a
        /// bound view does not see later assignments.
        /// </summary>
        public BSSignal SelectedSignal { get; set; }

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

        /// <summary>
        /// The refresh command is reached through this method and its private setter rather than a
        /// property, so a binding path cannot see it; callers fetch it in code.
        /// </summary>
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


        private bool OnCanExecuteAdd()
        {
            return true;
        }

        private void OnExecuteAdd()
        {
        }

        private bool OnCanExecuteImport()
        {
            return true;
        }

        private void OnExecuteImport()
        {
        }

        private bool OnCanExecuteCut()
        {
            return true;
        }

        private void OnExecuteCut()
        {
        }

        private bool OnCanExecuteCopy()
        {
            return true;
        }

        private void OnExecuteCopy()
        {
        }

        private bool OnCanExecutePaste()
        {
            return true;
        }

        private void OnExecutePaste()
        {
        }

        private bool OnCanExecuteDelete()
        {
            return true;
        }

        private void OnExecuteDelete()
        {
        }

        private bool OnCanExecuteMoveUp()
        {
            return true;
        }

        private void OnExecuteMoveUp()
        {
        }

        private bool OnCanExecuteMoveDown()
        {
            return true;
        }

        private void OnExecuteMoveDown()
        {
        }

        private bool OnCanExecuteCheckAll()
        {
            return true;
        }

        private void OnExecuteCheckAll()
        {
        }

        private bool OnCanExecuteUncheckAll()
        {
            return true;
        }

        private void OnExecuteUncheckAll()
        {
        }

        private bool OnCanExecuteStimulate()
        {
            return true;
        }

        private void OnExecuteStimulate()
        {
        }

        private bool OnCanExecuteRefresh()
        {
            return true;
        }

        private void OnExecuteRefresh()
        {
        }

        private bool OnCanExecuteStimulateLoop()
        {
            return true;
        }

        private void OnExecuteStimulateLoop()
        {
        }

        private bool OnCanExecuteStop()
        {
            return true;
        }

        private void OnExecuteStop()
        {
        }

        private bool OnCanExecuteProperties()
        {
            return true;
        }

        private void OnExecuteProperties()
        {
        }
    }
}
