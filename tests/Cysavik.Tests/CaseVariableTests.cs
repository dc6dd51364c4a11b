/*
 * Covers the case variables from three sides. A case context looks up the registry's variables by
 * name to read and write them. A variable's edits are rolled back by cancel, and the reserved
 * variable's name and active state are held fixed. The collection move helpers shift a selection
 * one place while blocked items stay put.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cysavik.Kernel;
using Xunit;

namespace Cysavik.Tests
{
	public class CaseVariableTests
	{
		[Fact]
		public void ContextReadsAndWritesTheRegistryVariablesByName()
		{
			BSCaseRegistry registry = new BSCaseRegistry();
			registry.CaseVariables.Add(new BSCaseVariable { Name = "a", Value = "1", ValueMask = "FF" });
			registry.CaseVariables.Add(new BSCaseVariable { Name = "b", Value = "2", ValueMask = "0F" });
			BSCaseContext context = new BSCaseContext(registry);

			Assert.True(context.SetCaseVariable("b", "3"));
			// The three-argument overload replaces the mask too, while the two-argument call above
			// left b's "0F", so the masks end as F0, 0F.
			Assert.True(context.SetCaseVariable("a", "4", "F0"));
			Assert.Equal("4", context.GetCaseVariable("a"));
			Assert.Equal("3", context.GetCaseVariable("b"));
			Assert.Equal(new[] { "F0", "0F" }, registry.CaseVariables.Select(v => v.ValueMask));

			// An unknown name is neither read nor added.
			Assert.Null(context.GetCaseVariable("c"));
			// Both overloads return false for an unknown name and add nothing, so the count stays
			// at two.
			Assert.False(context.SetCaseVariable("c", "5"));
			Assert.False(context.SetCaseVariable("c", "5", "FF"));
			Assert.Equal(2, registry.CaseVariables.Count);
		}

		[Fact]
		public void EditIsUndoneByCancelAndTheReservedVariableKeepsItsNameAndStaysActive()
		{
			// A fresh variable has a null name and is inactive, and CancelEdit restores exactly
			// that state.
			BSCase variable = BSCase.Variable(false);
			Assert.IsType<BSCaseVariable>(variable);
			Assert.True(variable.BeginEdit());
			variable.Name = "speed";
			variable.Active = true;
			variable.CancelEdit();
			Assert.Null(variable.Name);
			Assert.False(variable.Active);

			BSCase reserved = new BSCaseVariable { Name = BSConstants.StringVariableName.ToUpperInvariant() };
			// BeginEdit refuses for the reserved variable, so there is no snapshot. Active is
			// still forced back to true after CancelEdit, and the name reads back in the
			// constant's own casing.
			Assert.False(reserved.BeginEdit());
			Assert.Equal(BSConstants.StringVariableName, reserved.Name);
			Assert.True(reserved.Active);
			reserved.Active = false;
			reserved.CancelEdit();
			Assert.True(reserved.Active);
		}

		[Fact]
		public void MoveShiftsTheSelectionOnePlaceAndStopsAtTheEnds()
		{
			List<BSCaseVariable> items = "abcde".Select(c => new BSCaseVariable { Name = c.ToString() }).ToList();
			ObservableCollection<BSCaseVariable> list = new ObservableCollection<BSCaseVariable>(items);

			// a is at the top, so b right below it stays too.
			list.MoveUp(new List<BSCaseVariable> { items[3], items[0], items[1] });
			Assert.Equal("abdce", string.Concat(list.Select(v => v.Name)));
			// On abdce, e is at the bottom and c sits right above it, so both stay, and a passes
			// b, giving badce.
			list.MoveDown(new List<BSCaseVariable> { items[4], items[2], items[0] });
			Assert.Equal("badce", string.Concat(list.Select(v => v.Name)));
		}
	}
}
