/*
 * Asks how often to run a loop: a fixed count typed into a box, or endlessly. Two radio buttons
 * switch the count box on or off. OK checks the count, and LoopTimes is read after the dialog
 * closes.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using Kernel = Cysavik.Kernel;

namespace LoopSettings
{
  #region Class
  internal partial class LoopSettingsWindow : DXWindow
  {
    #region Attributes
    #endregion

    #region Properties
    /// <summary>
    /// Returns 0 for the endless choice; otherwise it returns the parsed count, for example "5"
    /// gives 5.
    /// </summary>
    public int LoopTimes
    {
      get
      {
        return radioButtonLoopInfinite.IsChecked == false ? (int)Convert.ToDecimal(textBoxLoopTimes.Text) : 0;
      }
    }
    #endregion

    #region Constructors

    public LoopSettingsWindow()
    {
      InitializeComponent();
      // Checked here, not in the XAML, so its handler runs after the count box exists.
      radioButtonLoopInfinite.IsChecked = true;
    }

    #endregion

    #region Methods
    #endregion

    #region Event handlers

    void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }

    void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // Only the fixed-count choice needs a whole number; the endless choice closes with no
        // check.
        if (radioButtonLoop.IsChecked == true)
        {
          int lIntegerTemp;
          if (!int.TryParse(textBoxLoopTimes.Text, out lIntegerTemp))
            throw new Exception("Invalid loop count!");
        }
        DialogResult = true;
      }
      catch (Exception ex)
      {
        // DialogResult is never set on this path, so the dialog stays open for a corrected count.
        Kernel.BSLog.Write(ex.Message);  // Log any errors
      }
    }

    /// <summary>
    /// The count box is disabled while looping endlessly, and enabled again by the fixed-count
    /// button.
    /// </summary>
    void RadioButtonLoopInfinite_Checked(object Sender, RoutedEventArgs Arguments)
    {
      textBoxLoopTimes.IsEnabled = false;
    }

    void RadioButtonLoop_Checked(object Sender, RoutedEventArgs Arguments)
    {
      textBoxLoopTimes.IsEnabled = true;
    }
    #endregion
  }
  #endregion
}
