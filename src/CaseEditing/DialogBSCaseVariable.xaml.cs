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
          // A case named like the reserved variable name, compared case-insensitively, gets a
          // locked name box and takes the branch below; any other name is editable.
          textBoxName.IsEnabled = (Kernel.BSConstants.StringVariableName.ToLower() != Case.Name.ToLower());
          if (textBoxName.IsEnabled)
          {
            Title = "Edit variable";
            // Snapshot the name and enabled flag so Cancel can restore them, since the dialog
            // edits the passed-in case directly.
            Case.OldName = Case.Name;
            Case.OldActive = Case.Active;
            checkBoxActive.IsEnabled = true;
            return;
          }

          Title = "Active variable";
          // Normalises the name's casing to the constant and forces the reserved variable on; its
          // checkbox is disabled so it cannot be turned off.
          Case.Name = Kernel.BSConstants.StringVariableName;
          Case.Active = true;
          Case.OldName = Kernel.BSConstants.StringVariableName;
          Case.OldActive = true;
          checkBoxActive.IsEnabled = false;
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
          Case.Name = Case.OldName;
          Case.Active = Case.OldActive;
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
