using System.Windows;

namespace Cysavik.Views;

/// <summary>
/// Window for adding a case to the case tree.
/// </summary>
internal class AddCaseView : Window
{
	public AddCaseView()
	{
		Title = "Add case";
		Width = 400;
		Height = 300;
		WindowStartupLocation = WindowStartupLocation.CenterOwner;
	}
}
