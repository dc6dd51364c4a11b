using System.Windows;
using System.Windows.Media;

namespace ValueMapping;

internal static class TreeHelper
{
	/// <summary>
	/// Climbs the visual parents of the element; null when no ancestor matches.
	/// </summary>
	public static DependencyObject FindVisualParent(DependencyObject element, FindParentExtendType find)
	{
		int level = find.Level;
		DependencyObject current = element == null ? null : VisualTreeHelper.GetParent(element);
		while (current != null)
		{
			if ((find.AncestorType == null || find.AncestorType.IsInstanceOfType(current)) && --level <= 0)
			{
				return current;
			}
			current = VisualTreeHelper.GetParent(current);
		}
		return null;
	}
}
