/*
 * Code-behind for the case tree editor control. The constructor loads the markup, then subscribes
 * to the control's own property changes and to its data-context changes. Most handlers have empty
 * bodies. The command CanExecute handlers always allow execution, OnContentModified sets a
 * modified flag, and a double-click on the tree can run the view model's Stimulate command.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;


namespace CaseEditor.Views
{
    internal partial class CaseTreeEditor : UserControl
    {
        object owner;

        /// <summary>
        /// Becomes true once OnContentModified runs.
        /// </summary>
        bool isModified;

        public CaseTreeEditor()
        {
            this.InitializeComponent();

            // The cast yields null unless the control implements INotifyPropertyChanged, and in
            // that case no property-change handler is attached.
            INotifyPropertyChanged notifier = this as INotifyPropertyChanged;
            if (notifier != null)
                notifier.PropertyChanged += OnPropertyChanged;
            this.DataContextChanged += OnDataContextChanged;
        }

        //event handlers

        private void OnPropertyChanged(object a, PropertyChangedEventArgs b)
        {
        }

        private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs b)
        {
        }
        private void OnContentModified(object a, EventArgs b)
        {
            isModified = true;
        }
        private void OnNodeChanged(object a, DevExpress.Xpf.Grid.TreeList.TreeListNodeChangedEventArgs b)
        {
        }

        private void OnSelectedItemChanged(object a, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs b)
        {
        }

        /// <summary>
        /// With OpStimulateOnDoubleClick on, a double-click on a case starts the run as Stimulate does.
        /// </summary>
        private void OnTreeDoubleClick(object a, MouseButtonEventArgs b)
        {
            ICommand stimulate = (DataContext as CaseManagement.CaseEditorViewModel)?.CommandStimulate;
            // All three conditions must hold: the option is on, an item is selected, and the
            // command reports it can run with a null parameter. A DataContext that is not a
            // CaseEditorViewModel leaves the command null, so nothing runs.
            if (Cysavik.Services.ApplicationOptions.instance().Settings.GeneralSettings.OpStimulateOnDoubleClick && treeList.SelectedItem != null && stimulate?.CanExecute(null) == true)
                stimulate.Execute(null);
        }

        private void OnTreeMouseButton(object a, MouseButtonEventArgs b)
        {
        }

        /// <summary>
        /// The Stimulate, Select, Refresh and Apply CanExecute handlers always allow execution,
        /// while their Executed handlers do nothing.
        /// </summary>
        private void StimulateCanExecute(object a, CanExecuteRoutedEventArgs b)
        {
            b.CanExecute = true;
        }

        private void StimulateExecuted(object a, ExecutedRoutedEventArgs b)
        {
        }

        private void SelectCanExecute(object a, CanExecuteRoutedEventArgs b)
        {
            b.CanExecute = true;
        }

        private void SelectExecuted(object a, ExecutedRoutedEventArgs b)
        {
        }

        private void RefreshCanExecute(object a, CanExecuteRoutedEventArgs b)
        {
            b.CanExecute = true;
        }

        private void RefreshExecuted(object a, ExecutedRoutedEventArgs b)
        {
        }

        private void ApplyCanExecute(object a, CanExecuteRoutedEventArgs b)
        {
            b.CanExecute = true;
        }

        private void ApplyExecuted(object a, ExecutedRoutedEventArgs b)
        {
        }

        private void OnPastingFromClipboard(object a, PastingFromClipboardEventArgs b)
        {
        }
    }
}
