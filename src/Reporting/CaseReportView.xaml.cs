using System.Windows.Controls;

namespace Reporting
{
	/// <summary>
	/// Shows the run report of the case editor (its DataContext) and offers its export.
	/// </summary>
	internal partial class CaseReportView : UserControl
	{
		public CaseReportView()
		{
			InitializeComponent();
		}
	}
}
