/*
 * Tests small standalone pieces. A file-system tree node reads a directory's children lazily on
 * first expand. The XML folding strategy folds each comment whole. The read-only section provider
 * lets any segment be deleted. An action scope runs its action exactly once when disposed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActionScopes;
using Cysavik.Views;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using OpenSections;
using Xunit;

namespace Cysavik.Tests
{
	public class SelfContainedPiecesTests
	{
		[Fact]
		public void FileSystemObjectLoadsItsChildrenOnTheFirstExpandOnly()
		{
			// The temporary tree holds a subdirectory with its own subdirectory, an empty
			// directory and one file.
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
			Directory.CreateDirectory(Path.Combine(root, "empty"));
			File.WriteAllText(Path.Combine(root, "a.trd"), "x");
			try
			{
				FileSystemObject node = new FileSystemObject(root, ItemKind.Directory);
				List<string> changed = new List<string>();
				node.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
				// Before the expand a single null placeholder gives the expander.
				Assert.Equal(new FileSystemObject[] { null }, node.Children);

				// Expanding loads the children from disk. The test sorts the names itself, so the
				// node's own order is not checked.
				node.IsExpanded = true;
				Assert.Equal(new[] { "empty", "sub", "a.trd" }, node.Children.Select(c => c.DisplayName).OrderBy(n => n.Contains(".")).ThenBy(n => n));
				Assert.Equal(ItemKind.File, node.Children.Single(c => c.DisplayName == "a.trd").Type);
				// The empty directory has no children and so no expander. sub, which holds one
				// directory, shows a single entry.
				Assert.Empty(node.Children.Single(c => c.DisplayName == "empty").Children);
				Assert.Single(node.Children.Single(c => c.DisplayName == "sub").Children);
				// Loading the children raises no notice of its own; only IsExpanded changes.
				Assert.Equal(new[] { "IsExpanded" }, changed);

				// Collapsing keeps the children and a second expand does not read the disk again.
				File.WriteAllText(Path.Combine(root, "b.trd"), "x");
				node.IsExpanded = false;
				node.IsExpanded = true;
				Assert.Equal(3, node.Children.Count);
				// A file node has no children, not even the placeholder.
				Assert.Empty(new FileSystemObject(Path.Combine(root, "a.trd"), ItemKind.File).Children);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void EditorPiecesFoldCommentsWholeAndLetTextBeDeleted()
		{
			// The strategy reports -1 as the first error when the XML parses. Folds with a null
			// name are the comment folds, and each spans its comment including the delimiters.
			string xml = "<!-- x -->\n<a>\n<!-- yz -->\n</a>";
			List<NewFolding> folds = new XmlFoldingStrategy().CreateNewFoldings(new TextDocument(xml), out int firstError).ToList();
			Assert.Equal(-1, firstError);
			Assert.Equal(new[] { "<!-- x -->", "<!-- yz -->" }, folds.Where(f => f.Name == null).Select(f => xml.Substring(f.StartOffset, f.EndOffset - f.StartOffset)));

			ISegment segment = new AnchorSegment();
			// The provider returns the requested segment itself as deletable, so nothing is
			// protected.
			Assert.Equal(new[] { segment }, ((IReadOnlySectionProvider)OpenSectionProvider.Instance).GetDeletableSegments(segment));
		}

		[Fact]
		public void ActionScopeRunsItsActionOnceWhenItEnds()
		{
			int runs = 0;
			using (ActionScope scope = new ActionScope(() => runs++))
			{
				Assert.Equal(0, runs);
				// The using block disposes a second time, but the action still runs only once.
				scope.Dispose();
			}
			Assert.Equal(1, runs);
		}
	}
}
