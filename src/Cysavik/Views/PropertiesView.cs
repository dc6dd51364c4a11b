/*
 * Builds a two-column editor in code: each AddRow call appends a grid row holding a label and an
 * editor bound by path to the DataContext case, so the window edits whatever case is set as
 * DataContext. Rows appear in call order, the OK and Cancel buttons dock at the bottom, and the
 * grid scrolls above them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Cysavik.Kernel;

namespace Cysavik.Views;

/// <summary>
/// Window showing the properties of the selected case: edits the case's own fields on the
/// DataContext (a BSCase); ShowDialog is true on OK.
/// </summary>
internal class PropertiesView : Window
{
	readonly Grid grid = new Grid() { Margin = new Thickness(8) };

	public PropertiesView()
	{
		Title = "Properties";
		Width = 400;
		Height = 640;
		WindowStartupLocation = WindowStartupLocation.CenterOwner;
		Owner = Application.Current?.MainWindow;
		grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
		grid.ColumnDefinitions.Add(new ColumnDefinition());
		AddRow("Name", new TextBox(), TextBox.TextProperty, nameof(BSCase.Name));
		// The enum values are the items, so SelectedItem binds straight to the enum-typed
		// property.
		AddRow("Type", new ComboBox() { ItemsSource = Enum.GetValues(typeof(BSCaseType)) }, Selector.SelectedItemProperty, nameof(BSCase.Type));
		AddRow("Mode", new ComboBox() { ItemsSource = Enum.GetValues(typeof(BSCaseMode)) }, Selector.SelectedItemProperty, nameof(BSCase.Mode));
		AddRow("Request", new TextBox(), TextBox.TextProperty, nameof(BSCase.Request));
		// One row per respond slot, bound by indexer path, e.g. a count of 3 gives Respond 1 to 3
		// bound to Respond[0] to Respond[2].
		for (int i = 0; i < BSCase.BSCASE_RESPOND_COUNT; i++)
			AddRow("Respond " + (i + 1), new TextBox(), TextBox.TextProperty, "Respond[" + i + "]");
		// Text that the binding cannot convert to the property's type leaves the case's value
		// unchanged.
		AddRow("Respond index", new TextBox(), TextBox.TextProperty, nameof(BSCase.RespondIndex));
		AddRow("Script language", new ComboBox() { ItemsSource = Enum.GetValues(typeof(BSScriptLanguage)) }, Selector.SelectedItemProperty, nameof(BSCase.ScriptLanguage));
		AddRow("Script", new TextBox() { AcceptsReturn = true, AcceptsTab = true, Height = 100, VerticalScrollBarVisibility = ScrollBarVisibility.Auto }, TextBox.TextProperty, nameof(BSCase.Script));
		AddRow("Byte interval", new TextBox(), TextBox.TextProperty, nameof(BSCase.ByteInterval));
		AddRow("Frame interval", new TextBox(), TextBox.TextProperty, nameof(BSCase.FrameInterval));
		AddRow("Case interval", new TextBox(), TextBox.TextProperty, nameof(BSCase.CaseInterval));
		AddRow("Loops", new TextBox(), TextBox.TextProperty, nameof(BSCase.Loops));
		AddRow("Timeout", new TextBox(), TextBox.TextProperty, nameof(BSCase.Timeout));
		AddRow("Active", new CheckBox() { VerticalAlignment = VerticalAlignment.Center }, ToggleButton.IsCheckedProperty, nameof(BSCase.Active));
		AddRow("Description", new TextBox() { AcceptsReturn = true, Height = 50, TextWrapping = TextWrapping.Wrap }, TextBox.TextProperty, nameof(BSCase.Description));
		StackPanel buttons = AddCaseView.DialogButtons(this);
		// The shared button panel is outside the grid, so it gets its own margin here.
		buttons.Margin = new Thickness(8);
		Content = new DockPanel() { Children = { buttons, new ScrollViewer() { Content = grid } } };
		// Docking takes effect after the children are added; the ScrollViewer, added last, fills
		// the space left above the buttons.
		DockPanel.SetDock(buttons, Dock.Bottom);
	}

	/// <summary>
	/// One labelled editor bound to a field of the case; the case takes each keystroke.
	/// </summary>
	void AddRow(string label, FrameworkElement editor, DependencyProperty property, string path)
	{
		// The row count before adding is the new row's index, so rows are numbered 0, 1, 2 in call
		// order.
		int row = grid.RowDefinitions.Count;
		grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
		Label text = new Label() { Content = label };
		editor.Margin = new Thickness(2);
		// Edits reach the case while typing, before OK or Cancel is pressed.
		editor.SetBinding(property, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
		Grid.SetRow(text, row);
		Grid.SetRow(editor, row);
		// The label stays in column 0, which is as wide as the widest label; the editor takes the
		// rest.
		Grid.SetColumn(editor, 1);
		grid.Children.Add(text);
		grid.Children.Add(editor);
	}
}
