using System;

namespace ValueMapping;

/// <summary>
/// Which visual ancestor ObjectConverter returns: the Level-th one of type AncestorType (any type
/// when it is null), counting up from the bound element.
/// </summary>
internal sealed class FindParentExtendType
{
	public Type AncestorType { get; set; }

	public int Level { get; set; } = 1;
}
