using System.Windows;
using System.Windows.Controls;

namespace Cysavik.Views;

/// <summary>
/// Window for adding a case to the case tree: asks for the name; ShowDialog is true on OK.
/// </summary>
internal class AddCaseView : Window
{
	readonly TextBox name = new TextBox() { Margin = new Thickness(0, 0, 0, 8) };

	public AddCaseView()
	{
		Title = "Add case";
		Width = 400;
		Height = 300;
		SizeToContent = SizeToContent.Height;
		WindowStartupLocation = WindowStartupLocation.CenterOwner;
		Owner = Application.Current?.MainWindow;
		Content = new StackPanel() { Margin = new Thickness(8), Children = { new Label() { Content = "Name" }, name, DialogButtons(this) } };
		Loaded += (s, e) => name.Focus();
	}

	/// <summary>
	/// The name typed in.
	/// </summary>
	public string CaseName => name.Text;

	/// <summary>
	/// OK (closes with true) and Cancel, right-aligned.
	/// </summary>
	internal static StackPanel DialogButtons(Window window)
	{
		Button ok = new Button() { Content = "OK", IsDefault = true, Width = 75, Margin = new Thickness(0, 0, 8, 0) };
		ok.Click += (s, e) => window.DialogResult = true;
		return new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, new Button() { Content = "Cancel", IsCancel = true, Width = 75 } } };
	}
}
