/*
 * Tests of the case editor's tree commands (insert, copy, cut, paste, delete, move and switching a
 * case active) and of when each command is enabled. Every test starts from one tree built through
 * InsertCase. A second CaseProjectFile, subscribed only after the build, shows whether the test's
 * own commands marked the project changed. After the larger edits, AssertLinked checks that ids
 * are unique and positive and that every Parent and ParentId match the list the case sits in.
 */
using System.Collections.Generic;
using System.Linq;
using Bootstrap;
using CaseManagement;
using Cysavik.Kernel;
using Cysavik.Models;
using Cysavik.Services;
using Xunit;

namespace Cysavik.Tests
{
	// One class: the case clipboard is shared by all instances.
	public class CaseTreeTests
	{
		// Built through the add job: s (suite) { a, b (suite) { b1 } }, c, d; the editor reports
		// every tree change to a project of its own, as the main window model does.
		static CaseEditorViewModel Sample(out CaseProjectFile project)
		{
			CaseEditorViewModel vm = new CaseEditorViewModel() { CaseRegistry = new BSCaseRegistry() };
			CaseProjectFile file = new CaseProjectFile(new AppSettings());
			// This first project only confirms that building the tree counts as a change of the
			// project.
			vm.PropertyChanged += (s, e) => file.MarkChanged(e.PropertyName);
			Add(vm, "s", BSCaseType.BS_CASESUITE);
			Add(vm, "a");
			Add(vm, "b", BSCaseType.BS_CASESUITE);
			Add(vm, "b1");
			// A selected suite takes the new case inside it, and a selected plain case gets it
			// right after itself. Clearing the selection puts c and d at the top level.
			vm.CaseRegistry.SelectedItem = null;
			Add(vm, "c");
			Add(vm, "d");
			vm.CaseRegistry.SelectedItem = null;
			Assert.Equal("Untitled *", file.Name);
			CaseProjectFile fresh = new CaseProjectFile(new AppSettings());
			vm.PropertyChanged += (s, e) => fresh.MarkChanged(e.PropertyName);
			// The returned project was subscribed after the build, so it starts unmarked.
			project = fresh;
			return vm;
		}

		static void Add(CaseEditorViewModel vm, string name, BSCaseType type = BSCaseType.BS_BSCASE)
		{
			vm.InsertCase(new BSCase() { Id = BSCase.NextId(), Name = name, Type = type });
		}

		/// <summary>
		/// Shows the tree as names, with children in braces, as in s{a,b{b1}},c,d.
		/// </summary>
		static string Tree(IEnumerable<BSCase> cases) => string.Join(",", cases.Select(c => c.Name + (c.Children.Count > 0 ? "{" + Tree(c.Children) + "}" : "")));

		static BSCase Find(CaseEditorViewModel vm, string name) => vm.CaseRegistry.CaseRegistryItems.Values.First(c => c.Name == name);

		// Every id once, and every case's ParentId and Parent are those of the list it is in.
		static void AssertLinked(BSCaseRegistry r)
		{
			List<BSCase> all = new List<BSCase>();
			// With only a list, every case of the registry is collected, roots and descendants
			// alike.
			r.GetSlaveCases(all);
			Assert.Equal(all.Count, all.Select(c => c.Id).Distinct().Count());
			Assert.All(all, c => Assert.True(c.Id > 0));
			Assert.All(r.Cases, c => { Assert.Null(c.Parent); Assert.Equal(BSCase.BSCASE_ROOT_PARENTID, c.ParentId); });
			Assert.All(all, p => Assert.All(p.Children, c => { Assert.Same(p, c.Parent); Assert.Equal(p.Id, c.ParentId); }));
		}

		[Fact]
		public void NewCasesGoIntoTheSelectedSuiteOrAfterTheSelectedCase()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			Assert.Equal("s{a,b{b1}},c,d", Tree(vm.CaseRegistry.Cases));
			AssertLinked(vm.CaseRegistry);

			vm.CaseRegistry.SelectedItem = Find(vm, "a");
			// With the plain case a selected, a2 goes right after it inside s and becomes the
			// selection.
			Add(vm, "a2");
			Assert.Equal("s{a,a2,b{b1}},c,d", Tree(vm.CaseRegistry.Cases));
			Assert.Equal("a2", vm.SelectedCase.Name);
			Assert.Equal("Untitled *", project.Name);
		}

		[Fact]
		public void CopyAndPasteGiveAWholeCloneWithFreshIdsAndCutMovesTheSubtree()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			vm.CaseRegistry.SelectedItem = Find(vm, "s");
			vm.CommandCopy.Execute(null);
			// Later edits of the original do not reach the clipboard.
			Find(vm, "a").Name = "x";
			// Neither the copy nor a rename made on the case itself marked the project.
			Assert.Equal("Untitled", project.Name);

			vm.CaseRegistry.SelectedItem = Find(vm, "d");
			// With d selected, each paste puts a clone in front of the selection and selects the
			// clone, so the second lands before the first. The clones carry the names from the
			// time of the copy.
			vm.CommandPaste.Execute(null);
			vm.CommandPaste.Execute(null);
			Assert.Equal("s{x,b{b1}},c,s{a,b{b1}},s{a,b{b1}},d", Tree(vm.CaseRegistry.Cases));
			Assert.Same(vm.CaseRegistry.Cases[2], vm.SelectedCase);
			AssertLinked(vm.CaseRegistry);
			Assert.Equal("Untitled *", project.Name);

			vm.CaseRegistry.SelectedItem = vm.CaseRegistry.Cases[0].Children[1];
			// Cut takes b out of s and clears the selection. The paste with c selected puts the
			// same subtree back in front of c at the top level.
			vm.CommandCut.Execute(null);
			Assert.Null(vm.SelectedCase);
			vm.CaseRegistry.SelectedItem = Find(vm, "c");
			vm.CommandPaste.Execute(null);
			Assert.Equal("s{x},b{b1},c,s{a,b{b1}},s{a,b{b1}},d", Tree(vm.CaseRegistry.Cases));
			AssertLinked(vm.CaseRegistry);
		}

		[Fact]
		public void DeleteRemovesTheSubtreeAndReleasesItsScriptHosts()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			BSCase b = Find(vm, "b"), b1 = Find(vm, "b1"), c = Find(vm, "c");
			// Script hosts on a case inside the suite to be deleted and on a plain case. The test
			// expects delete to release both.
			b1.ScriptHost = ScriptRunnerFactory.Create(BSScriptLanguage.CSharp, "s");
			c.ScriptHost = ScriptRunnerFactory.Create(BSScriptLanguage.CSharp, "s");

			vm.CaseRegistry.SelectedItem = b;
			vm.CommandDelete.Execute(null);
			vm.CaseRegistry.SelectedItem = c;
			vm.CommandDelete.Execute(null);
			Assert.Equal("s{a},d", Tree(vm.CaseRegistry.Cases));
			Assert.Null(b1.ScriptHost);
			Assert.Null(c.ScriptHost);
			Assert.Null(vm.SelectedCase);
			// The delete cleared the selection, so Delete is disabled.
			Assert.False(vm.CommandDelete.CanExecute(null));
			Assert.Equal("Untitled *", project.Name);
		}

		[Fact]
		public void MovesStayWithinTheSiblingsOrGoDownIntoTheSuiteBelow()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			BSCase c = Find(vm, "c");
			List<string> notes = new List<string>();
			// Records the property names c reports during the moves, to be checked in order at the
			// end.
			c.PropertyChanged += (s, e) => notes.Add(e.PropertyName);

			// The ends of a sibling list.
			vm.CaseRegistry.SelectedItem = Find(vm, "a");
			Assert.False(vm.CommandMoveUp.CanExecute(null));
			vm.CaseRegistry.SelectedItem = Find(vm, "b");
			Assert.False(vm.CommandMoveDown.CanExecute(null));
			// b moves up past a inside s.
			vm.CommandMoveUp.Execute(null);
			Assert.Equal("s{b{b1},a},c,d", Tree(vm.CaseRegistry.Cases));
			Assert.Equal("Untitled *", project.Name);

			vm.CaseRegistry.SelectedItem = c;
			// c moves down past d at the top level and is then last, so MoveDown is disabled.
			vm.CommandMoveDown.Execute(null);
			Assert.Equal("s{b{b1},a},d,c", Tree(vm.CaseRegistry.Cases));
			Assert.False(vm.CommandMoveDown.CanExecute(null));
			vm.CommandMoveUp.Execute(null);
			vm.CommandMoveUp.Execute(null);
			// Two moves up bring c to the top, and MoveUp is then disabled.
			Assert.Equal("c,s{b{b1},a},d", Tree(vm.CaseRegistry.Cases));
			Assert.False(vm.CommandMoveUp.CanExecute(null));
			// MoveDown from the top goes into the suite s below, as its first child. It is
			// reported as Parent then Down.
			vm.CommandMoveDown.Execute(null);
			Assert.Equal("s{c,b{b1},a},d", Tree(vm.CaseRegistry.Cases));
			Assert.Same(c, vm.SelectedCase);
			Assert.Equal(new[] { "Down", "Up", "Up", "Parent", "Down" }, notes);
			AssertLinked(vm.CaseRegistry);
		}

		[Fact]
		public void SwitchActiveTogglesTheSelectedCaseWhileNoRunIsGoing()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			vm.Processor = new CaseScheduler(new AppData());
			BSCase a = Find(vm, "a");
			vm.CaseRegistry.SelectedItem = a;
			// Cases are inactive when built, so the first switch makes a active.
			vm.CommandSwitchActive.Execute(null);
			Assert.True(a.Active);
			Assert.Equal("Untitled *", project.Name);
			vm.CommandSwitchActive.Execute(null);
			Assert.False(a.Active);
			Assert.True(vm.CommandProperties.CanExecute(null));

			vm.CaseRegistry.IsStimulating = true;
			// With the registry marked as running, SwitchActive is disabled.
			Assert.False(vm.CommandSwitchActive.CanExecute(null));
		}

		[Fact]
		public void WithNothingSelectedOnlyAddingIsOffered()
		{
			CaseEditorViewModel vm = Sample(out CaseProjectFile project);
			vm.CaseRegistry.SelectedItem = Find(vm, "a");
			// The clipboard holds a copy, so Paste is disabled below only because nothing is
			// selected.
			vm.CommandCopy.Execute(null);
			vm.CaseRegistry.SelectedItem = null;

			Assert.True(vm.CommandAddCase.CanExecute(null));
			Assert.True(vm.CommandAddCaseSuite.CanExecute(null));
			foreach (System.Windows.Input.ICommand command in new[] { vm.CommandCut, vm.CommandCopy, vm.CommandPaste, vm.CommandDelete, vm.CommandMoveUp, vm.CommandMoveDown, vm.CommandProperties, vm.CommandSwitchActive })
				Assert.False(command.CanExecute(null));
			// Delete with nothing selected leaves the tree.
			vm.CommandDelete.Execute(null);
			Assert.Equal("s{a,b{b1}},c,d", Tree(vm.CaseRegistry.Cases));
			// Nothing in this test marked the project changed.
			Assert.Equal("Untitled", project.Name);
		}
	}
}
