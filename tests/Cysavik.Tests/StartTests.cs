using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Cysavik.Enums;
using Cysavik.Kernel;
using Cysavik.Services;
using log4net;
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
			Assert.Equal("Power On", vm.CommandPowerCaption);

			// Copy follows the case module's rule: nothing selected, nothing to copy.
			Assert.False(vm.CommandCopy.CanExecute(null));
			vm.VMCaseRegistry.CaseRegistry.SelectedItem = new BSCase();
			Assert.True(vm.CommandCopy.CanExecute(null));

			// The chosen module's project is the one the title names and the edits go to.
			vm.CurrentModule = ModuleKind.Signal;
			Assert.Equal("Cysavik - " + new Services.SignalProjectFile(vm.AppSettings).Name, vm.Title);
			Assert.False(vm.CommandCopy.CanExecute(null));
		}

		[Fact]
		public void TheStartConfigurationWritesWarningsToTheLogBesideTheSettings()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cysavik", "Cysavik.log");
			string message = "start log test " + Guid.NewGuid().ToString("N");

			LogHelper.Configure();
			LogHelper.WriteLog(ErrorLevel.Warning, message);
			// Closes the file, and the other tests log nowhere again.
			LogManager.ResetConfiguration(typeof(LogHelper).Assembly);

			Assert.Contains("WARN  Cysavik.Services.LogHelper - " + message, File.ReadAllText(file));
		}
	}
}
