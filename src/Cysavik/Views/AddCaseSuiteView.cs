namespace Cysavik.Views;

/// <summary>
/// Window for adding a case suite to the case tree: the add case window under another title.
/// </summary>
internal class AddCaseSuiteView : AddCaseView
{
	public AddCaseSuiteView()
	{
		Title = "Add case suite";
	}
}
