using DevExpress.Xpf.Core;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Search;
using System;
using System.Diagnostics;
using System.Windows;
using Kernel = Cysavik.Kernel;

namespace CaseEditing
{
  #region Class

  internal partial class CaseEditWindow : DXWindow
  {
    #region Attributes

    #endregion

    #region Properties

    public Kernel.BSCase Case { get; set; }
    public Kernel.BSCaseRegistry CaseRegistry { get; set; }

    #endregion

    #region Events

    #endregion

    #region Constructors

    public CaseEditWindow()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods
    #endregion

    #region Event handlers

    /// <summary>
    /// Only acts when a registry was supplied; without one the title and checkbox keep their XAML
    /// defaults.
    /// </summary>
    void Window_Loaded(object Sender, RoutedEventArgs Arguments)
    {
      try
      {
        if (CaseRegistry != null)
        {
          // The case snapshots its name and enabled flag so Cancel can restore them, since the
          // dialog edits the passed-in case directly. The reserved variable name, compared
          // case-insensitively, is normalised to the constant and forced on; its name box and
          // checkbox are locked.
          textBoxName.IsEnabled = Case.BeginEdit();
          checkBoxActive.IsEnabled = textBoxName.IsEnabled;
          Title = textBoxName.IsEnabled ? "Edit variable" : "Active variable";
          // OK writes these back, so they start from the case.
          textBoxName.Text = Case.Name;
          checkBoxActive.IsChecked = Case.Active;
        }
      }
      catch (Exception e)
      {
        Kernel.BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, e, true);
      }
    }

    void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Case != null)
        {
          // Rolls back to the snapshot taken on load; if the load branch never ran, the old values
          // are whatever the case already held.
          Case.CancelEdit();
        }
        DialogResult = false;
      }
      catch (Exception ex)
      {
        Kernel.BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
      }
    }

    void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Case != null)
        {
          Case.Name = textBoxName.Text;
          // With the checkbox disabled the case is always enabled regardless of its checked state.
          Case.Active = (bool)(checkBoxActive.IsEnabled) ? (bool)(checkBoxActive.IsChecked) : true;
          DialogResult = true;
        }
      }
      catch (Exception ex)
      {
        Kernel.BSLog.WriteLineError(new StackTrace().GetFrame(0).GetMethod().Name, ex, true);
      }
    }

    #endregion
  }

  #endregion
}
