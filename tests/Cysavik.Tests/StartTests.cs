using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Cysavik.Enums;
using Cysavik.Kernel;
using Xunit;

namespace Cysavik.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheMainViewModelJoinsEveryCommandAndForwardsEditsToTheCurrentModule()
		{
			MainViewModel vm = new MainViewModel();

			// 38 command properties and the two command fields, all assigned.
			FieldInfo[] commands = typeof(MainViewModel).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(ICommand)).ToArray();
			Assert.Equal(40, commands.Length);
			Assert.All(commands, f => Assert.NotNull(f.GetValue(vm)));
			Assert.Equal(ModuleKind.Case, vm.CurrentModule);

			// Copy follows the case module's rule: nothing selected, nothing to copy.
			Assert.False(vm.CommandCopy.CanExecute(null));
			vm.VMCaseRegistry.CaseRegistry.SelectedItem = new BSCase();
			Assert.True(vm.CommandCopy.CanExecute(null));
		}
	}
}
