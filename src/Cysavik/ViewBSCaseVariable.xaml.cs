/*
 * Lists the case variables of the open case registry and lets the user add, delete, reorder and
 * edit them. Setting CaseRegistry swaps the bound collection, and CaseVariables raises
 * PropertyChanged so the XAML list rebinds. The four commands act on that collection and are
 * enabled by the list's selection. Adding and double-click editing both go through CaseEditWindow
 * and change the collection or the item only when the dialog returns true.
 */
using Cysavik.Kernel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysavik
{
  namespace Views
  {
    internal partial class ViewBSCaseVariable : UserControl, INotifyPropertyChanged
    {
      #region Attributes

      /// <summary>
      /// Backing field for CaseVariables; it holds the registry's collection itself, not a copy, so
      /// adds, removes and moves here change the registry.
      /// </summary>
      ObservableCollection<BSCaseVariable> mCaseVariables;
      BSCaseRegistry mCaseRegistry;

      #endregion

      #region Properties

      /// <summary>
      /// A null registry also sets CaseVariables to null, which empties the list.
      /// </summary>
      public BSCaseRegistry CaseRegistry
      {
        get
        {
          return mCaseRegistry;
        }
        set
        {
          mCaseRegistry = value;
          // The list shows the registry's own variables, so edits here are the project's.
          CaseVariables = value?.CaseVariables;
        }
      }

      /// <summary>
      /// Raising PropertyChanged here is what makes the list follow a registry swap, because
      /// DataContext is this control.
      /// </summary>
      public ObservableCollection<BSCaseVariable> CaseVariables
      {
        get
        {
          return mCaseVariables;
        }
        set
        {
          mCaseVariables = value;
          PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CaseVariables)));
        }
      }

      /// <summary>
      /// Built anew on each read from Import.GetNameFields, with nothing cached.
      /// </summary>
      public IList<String> NamePool
      {
        get
        {
          return Import.GetNameFields();
        }
      }

      public ICommand CommandAdd { get; private set; }
      public ICommand CommandDelete { get; private set; }
      public ICommand CommandMoveUp { get; private set; }
      public ICommand CommandMoveDown { get; private set; }

      #endregion

      #region Events

      public event PropertyChangedEventHandler PropertyChanged;

      #endregion

      #region Constructors

      public ViewBSCaseVariable()
      {
        // Each command pairs an action with a CanExecute check; Delete, MoveUp and MoveDown are
        // enabled only while the list has a selection.
        this.CommandAdd = new RelayCommand(CommandAddExecute, MethodAddCanExecute);
        this.CommandDelete = new RelayCommand(MethodDelete, MethodDeleteCanExecute);
        this.CommandMoveUp = new RelayCommand(MethodMoveUp, MethodMoveUpCanExecute);
        this.CommandMoveDown = new RelayCommand(MethodMoveDown, MethodMoveDownCanExecute);

        InitializeComponent();
        // Bindings in the XAML resolve against this control's own properties.
        DataContext = this;
        CaseVariables = null;
        CaseRegistry = null;
        // The view follows the open case project: the main view model announces AppData whenever
        // it attaches another registry (open, new, close).
        MainViewModel lMain = Thread.currentMainViewModel;
        // Without a main view model the view keeps a null registry and shows nothing.
        if (lMain != null)
        {
          CaseRegistry = lMain.AppData.Case;
          lMain.PropertyChanged += (Sender, Arguments) =>
          {
            if (Arguments.PropertyName == nameof(MainViewModel.AppData))
              CaseRegistry = lMain.AppData.Case;
          };
        }
      }
      #endregion

      #region Methods
      #endregion

      #region Event handlers

      bool MethodAddCanExecute()
      {
        try
        {
          return true;
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
          return false;
        }
      }

      private void CommandAddExecute()
      {
        try
        {
          // A fresh variable from BSCase.Variable(false) is handed to the dialog. If the dialog is
          // cancelled, the variable is dropped and the collection is untouched.
          CaseEditing.CaseEditWindow lDialog = new CaseEditing.CaseEditWindow()
          {
            Owner = Application.Current.MainWindow,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            Case = BSCase.Variable(false),
            CaseRegistry = CaseRegistry
          };

          // ShowDialog returns a nullable bool; the cast treats it as true or false.
          if ((bool)lDialog.ShowDialog())

          {
            CaseVariables.Add((BSCaseVariable)lDialog.Case);
          }
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
        }
      }

      bool MethodDeleteCanExecute()
      {
        try
        {
          // An empty selection disables Delete.
          return listViewData.SelectedItems.Count > 0;
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
          return false;
        }
      }

      private void MethodDelete()
      {
        try
        {
          // Walks the selection from its last entry down, since removing an item from the list
          // also drops it from SelectedItems. With three selected, the indices read are 2, 1, 0.
          for (int lCounter = listViewData.SelectedItems.Count; lCounter > 0; lCounter--)
          {
            CaseVariables.Remove((BSCaseVariable)listViewData.SelectedItems[lCounter - 1]);
          }
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
        }
      }

      bool MethodMoveUpCanExecute()
      {
        try
        {
          return listViewData.SelectedItems.Count > 0;
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
          return false;
        }
      }

      private void MethodMoveUp()
      {
        try
        {
          // The selection is copied into a list first, so the move works on a fixed set of items.
          CaseVariables.MoveUp(listViewData.SelectedItems.Cast<BSCaseVariable>().ToList());
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
        }
      }

      bool MethodMoveDownCanExecute()
      {
        try
        {
          return listViewData.SelectedItems.Count > 0;
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
          return false;
        }
      }

      private void MethodMoveDown()
      {
        try
        {
          // Same as MoveUp, but toward the end of the list.
          CaseVariables.MoveDown(listViewData.SelectedItems.Cast<BSCaseVariable>().ToList());
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
        }
      }

      /// <summary>
      /// Edits the selected variable in place, since the dialog changes the passed case directly.
      /// </summary>
      void ListViewData_MouseDoubleClick(object Sender, MouseButtonEventArgs MouseButtonEventArgs)
      {
        try
        {
          CaseEditing.CaseEditWindow lDialog = new CaseEditing.CaseEditWindow()
          {
            Owner = Application.Current.MainWindow,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            Case = (BSCaseVariable)listViewData.SelectedItem,
            CaseRegistry = CaseRegistry
          };

          if ((bool)lDialog.ShowDialog())
          {
            // Refresh redraws the rows so the new name and active state show. The registry is then
            // told its variables changed.
            listViewData.Items.Refresh();
            CaseRegistry?.OnCaseVariablesChanged();
          }
        }
        catch (Exception ex)
        {
          BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
        }
      }

      #endregion
    }
  }
}
