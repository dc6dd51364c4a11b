/*
 * Runs cases over a real serial link: the program's channel opens on one end of the cable that
 * CommunicationTests sets up, and the test works the device port on the other end. Each case sends
 * its first respond channel as its frame. The tests check what reaches the device, the outcomes
 * the registry records, how a run ends, and how incoming frames are answered when no run is going.
 * xUnit makes a new instance, and so a new link, for each test, and Dispose closes it.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Bootstrap;
using CaseManagement;
using Cysavik.Kernel;
using Cysavik.Services;
using Xunit;

namespace Cysavik.Tests
{
	public class CaseRunTests : IDisposable
	{
		// The cable of the communication tests; the test plays the device on its other end.
		private readonly CommunicationTests link = new CommunicationTests();
		private readonly AppData data = new AppData();
		private readonly SerialPort device;
		private readonly CaseScheduler scheduler;

		public CaseRunTests()
		{
			data.Channel.Open(link.ProgramSettings());
			device = link.OpenDevice();
			scheduler = new CaseScheduler(data);
		}

		public void Dispose()
		{
			device.Close();
			data.Channel.Close();
			link.Dispose();
		}

		private static BSCase Case(string output, string request, bool active = true)
		{
			// Name and output are the same text, with one loop and a 300 ms timeout.
			BSCase c = new BSCase { Id = BSCase.NextId(), Name = output, Request = request, Active = active, Loops = 1, Timeout = 300 };
			c.Respond[0] = output;
			return c;
		}

		private string Read(int count)
		{
			return Encoding.ASCII.GetString(CommunicationTests.Read(device, count));
		}

		private static void WaitForEnd(BSCaseRegistry registry)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Polls every 10 ms for at most five seconds, then fails if the run is still going.
			while (registry.IsStimulating && watch.ElapsedMilliseconds < 5000)
				System.Threading.Thread.Sleep(10);
			Assert.False(registry.IsStimulating);
		}

		[Fact]
		public void RunSendsTheActiveCasesInTreeOrderFollowsGotoCaseAndRecordsPassesAndTimeouts()
		{
			BSCase a = Case("A1", "OK"), b = Case("B1", null, false), skipped = Case("C1", null), d = Case("D1", "NO");
			BSCase suite = new BSCase { Id = BSCase.NextId(), Type = BSCaseType.BS_CASESUITE, Active = true };
			suite.Children.Add(skipped);
			suite.Children.Add(d);
			BSCaseRegistry registry = new BSCaseRegistry();
			registry.Cases.Add(a);
			registry.Cases.Add(b);
			registry.Cases.Add(suite);
			// The script of the first case skips the next one; its runner is built here, since the
			// runner's own build needs the hidden compiler settings.
			a.ScriptLanguage = BSScriptLanguage.CSharp;
			a.Script = "public static class S { public static bool Evaluate(Cysavik.Kernel.BSCaseContext c) { c.GotoCase(1); return true; } }";
			a.ScriptHost = ScriptRunnerFactory.Create(a.ScriptLanguage, a.Script);
			a.ScriptHost.Results = ScriptTests.Compile(a.Script);

			scheduler.StartCaseStimulation(registry);
			Assert.True(registry.IsStimulating);
			Assert.Equal("A1", Read(2));
			// The device sends A's request inside other bytes, so A passes. Its script's
			// GotoCase(1) then skips C1, and b is inactive, so D1 is the next frame.
			device.Write("xxOKxx");
			Assert.Equal("D1", Read(2));
			WaitForEnd(registry);
			// D gets no "NO" reply and times out, and nothing more is sent after it.
			Assert.Equal(0, device.BytesToRead);

			Assert.Equal(new[] { 1, 0 }, new[] { registry.Outcomes[a.Id].Times, registry.Outcomes[a.Id].Failures });
			Assert.Equal(new[] { 1, 1 }, new[] { registry.Outcomes[d.Id].Times, registry.Outcomes[d.Id].Failures });
			// D's recorded time lies between its 300 ms timeout and 2 s.
			Assert.InRange(registry.Outcomes[d.Id].Time, 300, 2000);
			Assert.False(registry.Outcomes.ContainsKey(b.Id) || registry.Outcomes.ContainsKey(skipped.Id));
			// The report's graph parameters: a success rate of 1.0 for the first entry and 0 for
			// the other three.
			Assert.Equal(new[] { 1.0, 0, 0, 0 }, new Reporting.CaseReport(registry).GraphParams.Select(p => p.SuccessRate));
		}

		[Fact]
		public void ALoopRepeatsTheRunAndStopEndsAnEndlessOneAtOnce()
		{
			BSCase c = Case("L", null);
			c.CaseInterval = 20;
			BSCaseRegistry registry = new BSCaseRegistry();
			registry.Cases.Add(c);

			// A loop count of 2 runs the single case twice.
			scheduler.StartCaseStimulation(registry, 2);
			Assert.Equal("LL", Read(2));
			WaitForEnd(registry);
			Assert.Equal(2, registry.Outcomes[c.Id].Times);

			scheduler.StartCaseStimulation(registry, BSCase.BSCASE_LOOPS_INFINITE);
			Assert.Equal("LLL", Read(3));
			Stopwatch watch = Stopwatch.StartNew();
			// Stop has to end the endless run within 500 ms, with at least the three frames
			// already read counted.
			scheduler.StopCaseStimulation();
			WaitForEnd(registry);
			Assert.InRange(watch.ElapsedMilliseconds, 0, 500);
			Assert.InRange(registry.Outcomes[c.Id].Times, 3, 100);
		}

		[Fact]
		public void WithoutARunAMatchingFrameIsAnsweredAndOthersAreNot()
		{
			BSCase answer = Case("PONG", "PING"), inactive = Case("BAD!", "NOPE", false);
			data.Case.Cases.Add(answer);
			data.Case.Cases.Add(inactive);

			// With no run going, NOPE matches only the inactive case and gets no answer, while
			// PING inside other bytes is answered with PONG.
			device.Write("NOPE");
			device.Write("xPINGx");
			Assert.Equal("PONG", Read(4));
			// The 300 ms wait shows that no late answer follows.
			System.Threading.Thread.Sleep(300);
			Assert.Equal(0, device.BytesToRead);
		}

		[Fact]
		public void StimulateStaysBehindTheLicenceGate()
		{
			MainViewModel vm = new MainViewModel();
			Assert.NotNull(vm.VMCaseRegistry.Processor);
			// The processor exists, yet the licence gate keeps both stimulate commands disabled.
			Assert.False(vm.CommandStimulate.CanExecute(null) || vm.CommandStimulateLoop.CanExecute(null));
		}
	}
}
