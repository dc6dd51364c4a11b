using System.Windows;

namespace Cysavik.Views;

/// <summary>
/// Window for adding a case suite to the case tree.
/// </summary>
internal class AddCaseSuiteView : Window
{
	public AddCaseSuiteView()
	{
		Title = "Add case suite";
		Width = 400;
		Height = 300;
		WindowStartupLocation = WindowStartupLocation.CenterOwner;
	}
}
