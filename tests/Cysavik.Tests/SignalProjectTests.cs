using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Cysavik.Kernel;
using Cysavik.Models;
using Cysavik.Services;
using SignalEditor;
using SignalProcessing;
using Xunit;

namespace Cysavik.Tests
{
	public class SignalProjectTests
	{
		static BSSignal Signal(string name, BSSignalFormat format, string data, bool active = true, int latency = 0)
			=> new BSSignal() { Name = name, DataFormat = format, Data = data, Active = active, Latency = latency, Description = name + "!" };

		static BSSignalRegistry Sample()
		{
			BSSignalRegistry r = new BSSignalRegistry() { Name = "S", Description = "D" };
			r.Signals.Add(Signal("a", BSSignalFormat.Hex, "01 02"));
			r.Signals.Add(Signal("b", BSSignalFormat.Text, "Z", false));
			r.Signals.Add(Signal("c", BSSignalFormat.Text, "OK", true, 20));
			r.Signals.Add(Signal("d", BSSignalFormat.Hex, "FF"));
			return r;
		}

		static string Names(SignalEditorViewModel vm) => string.Join(",", vm.Signals.Select(s => s.Name + (s.Active ? "+" : "")));

		[Fact]
		public void ASignalProjectSavedAndOpenedComesBackAndTheChangedFlagFollowsIt()
		{
			string file = Path.GetTempFileName();
			AppSettings settings = new AppSettings();
			SignalProjectFile project = new SignalProjectFile(settings);
			project.MarkChanged("Signals");
			Assert.Equal("Untitled *", project.Name);
			Assert.True(project.Save(Sample(), file));
			Assert.Equal(Path.GetFileNameWithoutExtension(file), project.Name);

			BSSignalRegistry r = project.Open(file);
			Assert.Equal("S", r.Name);
			Assert.Equal("D", r.Description);
			Assert.Equal("a,b,c,d", string.Join(",", r.Signals.Select(s => s.Name)));
			BSSignal c = r.Signals[2];
			Assert.Equal(new object[] { BSSignalFormat.Text, "OK", true, 20, "c!" }, new object[] { c.DataFormat, c.Data, c.Active, c.Latency, c.Description });
			Assert.False(r.Signals[1].Active);
			// At start the last project reopens when the settings ask for it.
			Assert.Equal(4, project.Start().Signals.Count);
			settings.GeneralSettings.OpOpenLastProjectsOnStartup = false;
			Assert.Empty(project.Start().Signals);
			settings.GeneralSettings.OpOpenLastProjectsOnStartup = true;
			project.Open(file);

			// A missing or broken file does not open and leaves the settings as they were.
			project.MarkChanged("Signals");
			Assert.Null(project.Open(file + ".missing"));
			File.WriteAllText(file, "<BSSignalRegistry><Signals><BSSignal>");
			Assert.Null(project.Open(file));
			Assert.False(project.Save(Sample(), Path.Combine(file + ".dir", "x.xml")));
			Assert.Equal(file, settings.ProjectSettings.SignalProjectFileName);
			Assert.True(settings.ProjectSettings.SignalProjectIsChanged);
			// A last project that no longer loads starts an empty one.
			Assert.Empty(project.Start().Signals);
			Assert.Equal("Untitled", project.Name);
			File.Delete(file);
		}

		[Fact]
		public void TheEditorAddsCopiesPastesDeletesMovesAndChecksAndEachEditMarksTheProjectChanged()
		{
			AppSettings settings = new AppSettings();
			SignalProjectFile project = new SignalProjectFile(settings);
			SignalEditorViewModel vm = new SignalEditorViewModel();
			vm.PropertyChanged += (sender, e) => project.MarkChanged(e.PropertyName);
			BSSignalRegistry r = Sample();

			// Opening a project and selecting in it is no change.
			vm.SignalRegistry = r;
			vm.SelectedSignal = vm.Signals[0];
			Assert.Same(r.Signals, vm.Signals);
			Assert.False(settings.ProjectSettings.SignalProjectIsChanged);
			Assert.False(vm.CommandMoveUp.CanExecute(null));

			// Add and paste go after the selection and select the new signal; the paste is a copy.
			vm.CommandAdd.Execute(null);
			Assert.True(settings.ProjectSettings.SignalProjectIsChanged);
			Assert.Equal("a+,Signal5+,b,c+,d+", Names(vm));
			vm.SelectedSignal = vm.Signals[3];
			vm.CommandCopy.Execute(null);
			vm.CommandPaste.Execute(null);
			Assert.Equal("a+,Signal5+,b,c+,c+,d+", Names(vm));
			Assert.Same(vm.Signals[4], vm.SelectedSignal);
			Assert.NotSame(vm.Signals[3], vm.Signals[4]);
			vm.Signals[4].Name = "c2";

			// Delete selects the signal that takes its place, or the last.
			vm.CommandDelete.Execute(null);
			Assert.Equal("a+,Signal5+,b,c+,d+", Names(vm));
			Assert.Equal("d", vm.SelectedSignal.Name);
			vm.CommandDelete.Execute(null);
			Assert.Equal("c", vm.SelectedSignal.Name);
			Assert.False(vm.CommandMoveDown.CanExecute(null));

			vm.CommandMoveUp.Execute(null);
			vm.CommandMoveUp.Execute(null);
			Assert.Equal("a+,c+,Signal5+,b", Names(vm));
			vm.CommandMoveDown.Execute(null);
			Assert.Equal("a+,Signal5+,c+,b", Names(vm));

			vm.CommandCheckAll.Execute(null);
			Assert.Equal("a+,Signal5+,c+,b+", Names(vm));
			Assert.False(vm.CommandCheckAll.CanExecute(null));
			vm.CommandUncheckAll.Execute(null);
			Assert.Equal("a,Signal5,c,b", Names(vm));
			Assert.False(vm.CommandUncheckAll.CanExecute(null));

			// Cut leaves the signal on the clipboard; with nothing selected, a paste goes last.
			vm.SelectedSignal = vm.Signals[0];
			vm.CommandCut.Execute(null);
			vm.SelectedSignal = null;
			Assert.False(vm.CommandCopy.CanExecute(null));
			vm.CommandPaste.Execute(null);
			Assert.Equal("Signal5,c,b,a", Names(vm));
			Assert.Same(r.Signals, vm.Signals);
		}

		[Fact]
		public void TheProcessorSendsTheActiveSignalsInOrderOnTheSerialLinkUntilStopped()
		{
			// The serial link of the communication tests: a socat pty pair.
			using (CommunicationTests link = new CommunicationTests())
			{
				Channel channel = new Channel();
				SignalProcessor processor = new SignalProcessor(channel);
				Assert.False(processor.CanStart);
				channel.Open(link.ProgramSettings());

				using (SerialPort port = link.OpenDevice())
				{
					byte[] Read(int count) => CommunicationTests.Read(port, count);

					// b is inactive: its data, which is no hex, is neither sent nor parsed.
					BSSignalRegistry r = Sample();
					r.Signals[1].DataFormat = BSSignalFormat.Hex;
					Assert.True(processor.Start(r.Signals, false).Wait(5000));
					Assert.Equal(new byte[] { 0x01, 0x02, (byte)'O', (byte)'K', 0xFF }, Read(5));
					Assert.Equal(5, channel.SentCount);

					// A loop starts again after the last signal until Stop.
					r.Signals[0].Active = false;
					r.Signals[3].Active = false;
					Task loop = processor.Start(r.Signals, true);
					Assert.False(processor.CanStart);
					Assert.Equal(new byte[] { (byte)'O', (byte)'K', (byte)'O', (byte)'K' }, Read(4));
					processor.Stop();
					Assert.True(loop.Wait(5000));
					Assert.True(processor.CanStart);
				}
				channel.Close();
			}
		}
	}
}
