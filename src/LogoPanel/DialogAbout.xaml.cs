/*
 * Only loads its XAML-defined content; it has no state, properties or event handlers of its own.
 */
using System.Windows.Controls;

namespace LogoPanel
{
  #region Class

  internal partial class LogoView : UserControl
  {
    #region Attributes
    #endregion

    #region Constructors

    public LogoView()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods

    #endregion

    #region Event handlers
    #endregion
  }

  #endregion
}
