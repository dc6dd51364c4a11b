using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
	/// <summary>
	/// A XSHD highlighting definition.
	/// </summary>
	[Serializable]
	public class XshdSyntaxDefinition
	{
		/// <summary>
		/// Gets/Sets the name of the syntax highlighting definition.
		/// </summary>
		public string Name { get; set; }
		
		/// <summary>
		/// Gets the extensions for which this syntax highlighting definition should be used.
		/// </summary>
		public IList<string> Extensions { get; private set; } = new List<string>();
		
		/// <summary>
		/// Gets the list of child rule sets.
		/// </summary>
		public IList<XshdElement> Elements { get; private set; } = new List<XshdElement>();
		
		/// <summary>
		/// Applies the visitor to all elements.
		/// </summary>
		public void AcceptElements(IXshdVisitor visitor)
		{
			// We need to loop over a copy of the list because resolving inline rulesets
			// modifies the list.
			foreach (XshdElement element in Elements.ToArray())
				element.AcceptVisitor(visitor);
		}
	}
}
