using System.Windows;

namespace Cysavik.Views;

/// <summary>
/// Window showing the properties of the selected case.
/// </summary>
internal class PropertiesView : Window
{
	public PropertiesView()
	{
		Title = "Properties";
		Width = 400;
		Height = 300;
		WindowStartupLocation = WindowStartupLocation.CenterOwner;
	}
}
