/*
 * Backs the case tree editor. It holds the current BSCaseRegistry and exposes one ICommand per
 * editing, run and export action, each paired with a Can method that gates it on the selection or
 * the run state. Tree edits find a case's parent through CaseRegistryItems keyed by ParentId,
 * change that parent's Children, reset SelectedItem and then raise a change of Cases. Runs are
 * handed to the CaseScheduler in Processor, which must be assigned before any stimulate, stop or
 * active-switch command executes. The export builds a CaseReport from the registry and fills a
 * template file from the directory that Info.DirectoryInfo gives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Docking;
using Cysavik.Kernel;
using Cysavik.Utilities;
using Cysavik.Views;
using Microsoft.Win32;
using ReportGenerator.Report;
using Scripting;
using TreeUtilities;

namespace CaseManagement
{
    class CaseEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Scheduler that starts and stops runs and switches Active. This class never creates it,
        /// so it arrives only through Processor.
        /// </summary>
        private CaseScheduler processor;
        private ObservableCollection<BSCaseRegistry> registries;
        private BSCaseRegistry caseRegistry;
        /// <summary>
        /// Set by both stimulate commands and cleared by Stop. AllowPower reads and writes it.
        /// </summary>
        private bool stimulating;

        public CaseEditorViewModel()
        {
            registries = new ObservableCollection<BSCaseRegistry>();
            // Gives the members that dereference caseRegistry an object before a real project is
            // assigned.
            caseRegistry = new BSCaseRegistry(null);
            InitCommands();
        }
        public BSCaseRegistry CaseRegistry
        {
            get => caseRegistry;
            // Announced so the tree shows the project after Open or New.
            set { caseRegistry = value; RaisePropertyChanged(); }
        }
        public ObservableCollection<BSCaseRegistry> Registries => registries;
        public BSCase SelectedCase
        {
            get => caseRegistry.SelectedItem;
            set => caseRegistry.SelectedItem = value;
        }
        public bool AllowPower
        {
            get => stimulating;
            set => stimulating = value;
        }
        public CaseScheduler Processor { get => processor; set => processor = value; }
        private Reporting.CaseReport caseReport;
        /// <summary>
        /// The report the report view shows and the export writes; it notifies, so the view follows.
        /// </summary>
        public Reporting.CaseReport CaseReport
        {
            get => caseReport;
            set => SetProperty(ref caseReport, value);
        }
        public void ShowStatus(string s) { }
        public ICommand CommandAddCase
        {
            get; private set;
        }
        public ICommand CommandAddCaseSuite
        {
            get; private set;
        }
        public ICommand CommandCut
        {
            get; private set;
        }
        public ICommand CommandCopy
        {
            get; private set;
        }
        public ICommand CommandPaste
        {
            get; private set;
        }
        public ICommand CommandDelete
        {
            get; private set;
        }
        public ICommand CommandMoveUp
        {
            get; private set;
        }
        public ICommand CommandMoveDown
        {
            get; private set;
        }
        public ICommand CommandProperties
        {
            get; private set;
        }
        public ICommand CommandStimulate
        {
            get; private set;
        }
        public ICommand CommandStimulateLoop
        {
            get; private set;
        }
        public ICommand CommandStop
        {
            get; private set;
        }
        public ICommand CommandSwitchActive
        {
            get; private set;
        }
        public ICommand CommandExportReport
        {
            get; private set;
        }

        /* Commands */

        private bool CanAddCase()
        {
            return true;
        }

        /// <summary>
        /// Only an OK result inserts; Cancel leaves the tree untouched. InsertCase decides where
        /// the case goes.
        /// </summary>
        private void AddCase()
        {
            // create AddCaseView
            AddCaseView view = new AddCaseView();

            // show view; on OK the case goes in with a fresh id
            if (view.ShowDialog() == true)
                InsertCase(new BSCase() { Id = BSCase.NextId(), Name = view.CaseName, Type = BSCaseType.BS_BSCASE });
        }

        private bool CanAddCaseSuite()
        {
            return true;
        }

        /// <summary>
        /// Same flow as AddCase, but the new entry is typed as a suite, so later inserts can land
        /// inside it.
        /// </summary>
        private void AddCaseSuite()
        {
            // create AddCaseSuiteView
            AddCaseSuiteView view = new AddCaseSuiteView();

            // show view; on OK the suite goes in with a fresh id
            if (view.ShowDialog() == true)
                InsertCase(new BSCase() { Id = BSCase.NextId(), Name = view.CaseName, Type = BSCaseType.BS_CASESUITE });
        }

        /// <summary>
        /// The new case goes into the selected suite as its last child, or after the selected case
        /// among its siblings, or at the end of the tree when nothing is selected; it is then the
        /// selection.
        /// </summary>
        internal void InsertCase(BSCase newCase)
        {
            BSCase selected = caseRegistry.SelectedItem;
            // A selected suite becomes the parent itself. Otherwise the parent is looked up by the
            // selection's ParentId. With nothing selected, the null ParentId falls back to the
            // root key, so the root entry is the parent.
            BSCase parent = selected?.Type == BSCaseType.BS_CASESUITE ? selected : caseRegistry.CaseRegistryItems[selected?.ParentId ?? BSCase.BSCASE_ROOT_PARENTID];
            // Appends when the parent is the selected suite or nothing is selected. Example: a
            // selected case at index 2 of five siblings gives index 3, right after it. A selected
            // suite with four children gives index 4.
            int index = parent == selected || selected == null ? parent.Children.Count : parent.Children.IndexOf(selected) + 1;

            // top-level cases have no Parent, as after a load
            newCase.ParentId = parent.Id;
            newCase.Parent = parent.Id == BSCase.BSCASE_ROOT_PARENTID ? null : parent;
            parent.Children.Insert(index, newCase);
            caseRegistry.SelectedItem = newCase;
            // The main view model marks the project changed on this notification, as for the other
            // tree edits.
            RaisePropertyChanged(nameof(BSCaseRegistry.Cases));
        }

        private bool CanCut()
        {
            if (caseRegistry.SelectedItem == null)
                return false;
            else
                return true;
        }

        private void Cut()
        {
            // get viewmodel
            AddCaseViewModel viewModel = new AddCaseViewModel();
            // The case is copied before DeleteCase runs, because DeleteCase clears the selection
            // that is read here.
            viewModel.CopyCase(caseRegistry.SelectedItem);

            // delete case
            DeleteCase();
        }

        private bool CanCopy()
        {
            if (caseRegistry.SelectedItem == null)
                return false;
            else
                return true;
        }

        private void Copy()
        {
            // get viewmodel
            AddCaseViewModel viewModel = new AddCaseViewModel();
            viewModel.CopyCase(caseRegistry.SelectedItem);
        }

        private bool CanPaste()
        {
            // A negative SelectedID means no selection. Even with a selection, paste stays
            // disabled until AddCaseViewModel reports that something can be pasted.
            if (caseRegistry.SelectedID < 0 || !new AddCaseViewModel().CanPasteCase)
                return false;
            else
                return true;
        }

        private void Paste()
        {
            if (caseRegistry.SelectedItem != null)
            {
                // get viewmodel
                AddCaseViewModel viewModel = new AddCaseViewModel();
                BSCase newCase = viewModel.PasteCase(caseRegistry.SelectedItem.Name);

           
                // add new case
                if (caseRegistry.CaseRegistryItems.ContainsKey(caseRegistry.SelectedItem.ParentId))
                    caseRegistry.CaseRegistryItems[caseRegistry.SelectedItem.ParentId].Children.InsertBefore(newCase, caseRegistry.SelectedItem);
                else
                    caseRegistry.CaseRegistryItems[0].Children.Insert(0, newCase);

                // set selected config to new case
                caseRegistry.SelectedItem = null;
                caseRegistry.SelectedItem = newCase;
                // Edits of the tree are announced as a change of Cases: the main view model marks
                // the project changed on it.
                RaisePropertyChanged(nameof(BSCaseRegistry.Cases));
            }
        }

        private bool CanDeleteCase()
        {
            // CaseID of -1 is taken as nothing to delete. DeleteCase itself also returns quietly
            // when SelectedItem is null.
            if (caseRegistry.CaseID == -1)
                return false;
            else
                return true;
        }

        private void DeleteCase()
        {
            // check if case regitry item exists
            if (caseRegistry?.SelectedItem != null)
            {
                // delete bind objects
                DeleteBoundObjects();

                // remove case from case regitry
                if (caseRegistry.CaseRegistryItems.ContainsKey(caseRegistry.SelectedItem.ParentId))
                    caseRegistry.CaseRegistryItems[caseRegistry.SelectedItem.ParentId].Children.Remove(caseRegistry.SelectedItem);
                else
                    caseRegistry.CaseRegistryItems[0].Children.Remove(caseRegistry.SelectedItem);
                // Cleared last. Both the removal and the script cleanup above depend on the
                // selection.
                caseRegistry.SelectedItem = null;
                RaisePropertyChanged(nameof(BSCaseRegistry.Cases));
            }
        }

        private bool CanMoveUp()
        {
            if (caseRegistry.SelectedItem == null)
                return false;

            // get selected item parent
            BSCase parent = caseRegistry.CaseRegistryItems[((BSCase)caseRegistry.SelectedItem).ParentId];
            // The index stays -1 when no parent is found, which the check below turns into false.
            int index = -1;
            if (parent != null)
                index = parent.Children.IndexOf((BSCase)caseRegistry.SelectedItem);

            // check index
            if (index <= 0)
                return false;
            else
                return true;
        }

        private void MoveUp()
        {
            // move selected item up list
            MoveAndRefreshPositions(caseRegistry.SelectedItem, caseRegistry.CaseRegistryItems[caseRegistry.SelectedItem.ParentId], BSCasePosition.Up);
        }

        private bool CanMoveDown()
        {
            if (caseRegistry.SelectedItem == null)
                return false;

            // get selected item parent
            BSCase parent = caseRegistry.CaseRegistryItems[((BSCase)caseRegistry.SelectedItem).ParentId];
            int index = parent.Children.IndexOf((BSCase)caseRegistry.SelectedItem);

            // check index
            if (index >= parent.Children.Count - 1)
                return false;
            else
                return true;
        }

        private void MoveDown()
        {
            // move selected item down list
            MoveAndRefreshPositions(caseRegistry.SelectedItem, caseRegistry.CaseRegistryItems[caseRegistry.SelectedItem.ParentId], BSCasePosition.Down);
        }

        private bool CanStartProperties()
        {
            if (caseRegistry.SelectedItem == null)
                return false;

            // check type, control only allows a max. of one case type
            if (((BSCase)caseRegistry.SelectedItem).Id == BSCase.BSCASE_ROOT_PARENTID)
                return false;
            else
                return true;
        }

        private void StartProperties()
        {
            // create PropertiesView; it edits a copy, which OK writes back to the case
            BSCase item = caseRegistry.SelectedItem;
            // The dialog edits a copy, so Cancel discards every change and the original case is
            // untouched.
            PropertiesView view = new PropertiesView() { DataContext = new BSCase(item) };

            // show view
            if (view.ShowDialog() == true)
            {
                ((BSCase)view.DataContext).CopyTo(item);
                // CopyTo writes the fields directly; an empty name reports every one of them.
                item.NotifyChanges(string.Empty);
                RaisePropertyChanged(nameof(BSCaseRegistry.Cases));
            }
        }

        private void StimulateCase()
        {
            // The flag is set before the scheduler is called, so it is already set even if
            // StartCaseStimulation throws.
            this.stimulating = true;

            // start case stimulation
            processor.StartCaseStimulation(caseRegistry);
        }

        private bool CanStimulateCase()
        {
            // Enabled only when a registry exists, no run is going, and both license checks pass.
            return caseRegistry == null ? false : (!caseRegistry.IsStimulating && KeyRepository.VerifyProductByNameForLicenseKey() && KeyRepository.CysavikLicenseExists());
        }

        private void StimulateLoop()
        {
            // The dialog asks how many times the run repeats, 0 for ever; Cancel starts nothing.
            LoopSettings.LoopSettingsWindow window = new LoopSettings.LoopSettingsWindow() { Owner = Application.Current.MainWindow };
            // ShowDialog returns a nullable bool, and only an explicit true goes on to start the
            // run.
            if (window.ShowDialog() != true)
                return;

            stimulating = true;

            // start case stimulation
            processor.StartCaseStimulation(caseRegistry, window.LoopTimes);
        }

        private bool CanStimulateLoop()
        {
            // Same condition as CanStimulateCase, written in inverted form: !(busy || !(license
            // checks)) equals !busy && license checks.
            return caseRegistry == null ? false : !(this.caseRegistry.IsStimulating || !(KeyRepository.VerifyProductByNameForLicenseKey() && KeyRepository.CysavikLicenseExists()));
        }

        private void StopStimulation()
        {
            stimulating = false;

            // stop case stimulation
            processor.StopCaseStimulation();
        }

        private bool CanStopStimulation()
        {
            // Stop is only offered while the registry reports a run in progress.
            return caseRegistry == null ? false : caseRegistry.IsStimulating;
        }

        private void SwitchActive()
        {
            // switch status of case
            processor.ActiveSwitch(caseRegistry);
            // The case is told its Active changed so its tree row refreshes. The view model then
            // raises Active as well for bindings on itself.
            caseRegistry.SelectedItem.NotifyChanges(nameof(BSCase.Active));
            RaisePropertyChanged(nameof(BSCase.Active));
        }

        private bool CanSwitchActive()
        {
            // The registry decides whether switching is allowed, for example for the current
            // selection or run state.
            return caseRegistry == null ? false : caseRegistry.EnableActiveSwitchFunction;
        }

        private bool CanExportReport()
        {
            return true;
        }

        private void ExportReport()
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                // set file properties
                saveFileDialog.Filter = "Cysavik Case Test Report files (*.gctr)|*.gctr";
                saveFileDialog.DefaultExt = "gctr";
                // Pre-fills the file name; DefaultExt appends .gctr when the user types a name
                // without an extension.
                saveFileDialog.FileName = "defaultProjectReport";

                // check result
                if (saveFileDialog.ShowDialog() == false)
                    return;

                // The report is built and published before the template check, so the report view
                // shows current data even when the template is missing and nothing is saved.
                this.CaseReport = new Reporting.CaseReport(this.CaseRegistry);
                DirectoryInfo directoryInfo = Info.DirectoryInfo;
                // The template is a fixed file name inside the directory that Info.DirectoryInfo
                // gives.
                string path = directoryInfo.ToString() + "/181e44e5-b099-44b2-8b8d-7b1a68cc2c1b";
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo.Exists)
                {
                    ReportGenerator.ReportGenerator reportGenerator = new ReportGenerator.ReportGenerator(new ReportBasics(fileInfo));
                    reportGenerator.InsertReportData(this.CaseReport);
                    // The filled template is written to the path the user chose in the dialog.
                    reportGenerator.Save(saveFileDialog.FileName);
                }
                else
                {
                    // A missing template is reported to the user instead of raised. Any exception
                    // from building or saving is caught below and shown with its message.
                    MessageBox.Show("Report Template not found.\n Please contact the Contoso Services.\n", "Template not found", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Report not saved", MessageBoxButton.OK, MessageBoxImage.Hand); }
        }

        /* private member functions */
        private void DeleteBoundObjects()
        {
            // Reads the current selection, so callers must call this before clearing SelectedItem.
            BSCase item = (BSCase)caseRegistry.SelectedItem;

            // get corresponding loadcase
            if (item.Type == BSCaseType.BS_BSCASE)
            {
                // Finds the registry's own entry that Equals the selection, and yields null when
                // there is none, which the null check below handles.
                BSCase registryItem = caseRegistry.CaseRegistryItems.FirstOrDefault(obj => obj.Value.Equals(item)).Value;
                ScriptRunner caseItem;

                // delete bound loadcase references
                if (registryItem?.ScriptHost != null)
                {
                    caseItem = registryItem.ScriptHost;
                    // Releasing the script host detaches the compiled script from the case that
                    // is being deleted.
                    registryItem.ScriptHost = null;
                    // The reference is cleared before disposing, so the case no longer points at a
                    // disposed host.
                    caseItem.Dispose();
                }
            }
            // delete bound elements
            if (item.Type == BSCaseType.BS_CASESUITE)
            {
                // For a suite, every case that GetDescendants yields through Children gets its
                // script host disposed and cleared. A suite with no children changes nothing.
                foreach (BSCase o in TreeExtensions.GetDescendants(item, c => c.Children, null))
                {
                    // The script host of every case in the suite's subtree is released.
                    if (o.ScriptHost != null)
                    {
                        o.ScriptHost.Dispose();
                        o.ScriptHost = null;
                    }
                }
            }
        }
        private void MoveAndRefreshPositions(BSCase item, BSCase oldParent, BSCasePosition position)
        {
            // Used only in the Down branch, as the suite the item moves into.
            BSCase entity1 = null;
            // get possible neighbours from list
            BSCase neighbour;
            switch (position)
            {
                case BSCasePosition.Up:
                    // The item changes places with the sibling above it. CanMoveUp only allows this
                    // when the item's index is 1 or more, so the index stays in range.
                    oldParent.Children.Move(oldParent.Children.IndexOf(item), oldParent.Children.IndexOf(item) - 1);
                    break;
                case BSCasePosition.Down:
                    // Safe to index at +1 because CanMoveDown has checked that the item is not the
                    // last child.
                    neighbour = (BSCase)oldParent.Children[oldParent.Children.IndexOf(item) + 1];
                    // if entity expand to child list
                    if (neighbour.Type == BSCaseType.BS_CASESUITE)
                    {
                        entity1 = (BSCase)oldParent.Children[oldParent.Children.IndexOf(item) + 1];
                        // The item is reparented before it is inserted, so inside the suite it
                        // already reports its new parent.
                        item.ParentId = entity1.Id;
                        item.Parent = entity1;
                        // In each of these branches the item becomes the suite's first child and
                        // then leaves its old parent's list. It is briefly in both lists.
                        if (entity1.Children.Count == 0)
                        {
                            entity1.Children.Insert(0, item);
                            oldParent.Children.Remove(item);
                        }
                        else
                        {
                            if (entity1.Children[0].Type == BSCaseType.BS_CASESUITE)
                            {
                                entity1.Children.Insert(0, item);
                                oldParent.Children.Remove(item);
                            }
                            else
                            {
                                entity1.Children.Insert(0, item);
                                oldParent.Children.Remove(item);
                            }
                        }
                    }
                    // otherwise the item changes places with the case below it
                    else
                        oldParent.Children.Move(oldParent.Children.IndexOf(item), oldParent.Children.IndexOf(item) + 1);
                    break;
                default:
                    break;
            }

            // send position change notification
            item.NotifyChanges(System.Enum.GetName(typeof(BSCasePosition), position));
            // the moved case stays the selection, also where the tree dropped it while moving
            caseRegistry.SelectedItem = item;
            // Raised after every move, including the move into a suite, so the tree rebuilds.
            RaisePropertyChanged(nameof(BSCaseRegistry.Cases));
        }

        #region ViewModel Events

        private void InitCommands()
        {
            // Every command ignores its parameter and acts on the registry's current selection or
            // state.
            this.CommandAddCase = new DelegateCommand<object>(obj => this.AddCase(), obj => this.CanAddCase());
            this.CommandAddCaseSuite = new DelegateCommand<object>(obj => this.AddCaseSuite(), obj => this.CanAddCaseSuite());
            this.CommandCut = new DelegateCommand<object>(obj => this.Cut(), obj => this.CanCut());
            this.CommandCopy = new DelegateCommand<object>(obj => this.Copy(), obj => this.CanCopy());
            this.CommandPaste = new DelegateCommand<object>(obj => this.Paste(), obj => this.CanPaste());
            this.CommandDelete = new DelegateCommand<object>(obj => this.DeleteCase(), obj => this.CanDeleteCase());
            this.CommandMoveUp = new DelegateCommand<object>(obj => this.MoveUp(), obj => this.CanMoveUp());
            this.CommandMoveDown = new DelegateCommand<object>(obj => this.MoveDown(), obj => this.CanMoveDown());
            this.CommandProperties = new DelegateCommand<object>(obj => this.StartProperties(), obj => this.CanStartProperties());
            this.CommandStimulate = new DelegateCommand<object>(obj => this.StimulateCase(), obj => this.CanStimulateCase());
            this.CommandStimulateLoop = new DelegateCommand<object>(obj => this.StimulateLoop(), obj => this.CanStimulateLoop());
            this.CommandStop = new DelegateCommand<object>(obj => this.StopStimulation(), obj => this.CanStopStimulation());
            this.CommandSwitchActive = new DelegateCommand<object>(obj => this.SwitchActive(), obj => this.CanSwitchActive());
            this.CommandExportReport = new DelegateCommand<object>(obj => this.ExportReport(), obj => this.CanExportReport());
        }
        #endregion
    }
}
