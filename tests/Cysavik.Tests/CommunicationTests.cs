/*
 * Drives the serial channel over a virtual cable. Each test instance starts socat to link two
 * pseudo-terminals in its own temporary folder. The program opens one end and the test reads and
 * writes the other as the device. End, ProgramSettings, OpenDevice and Read are internal so other
 * test classes can reuse the same link. The tests cover receiving, sending and closing with their
 * log events, powering on a missing port, and how logged lines are formatted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading.Tasks;
using Cysavik.Enums;
using Cysavik.Models;
using Cysavik.Services;
using Xunit;

namespace Cysavik.Tests
{
	public class CommunicationTests : IDisposable
	{
		// The cable: a socat pty pair; the program opens one end, the test plays the device on the other.
		private readonly string dir = Path.Combine(Path.GetTempPath(), "CysavikLink" + Guid.NewGuid().ToString("N"));
		private readonly Process socat;

		public CommunicationTests()
		{
			Directory.CreateDirectory(dir);
			socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={End("program")} pty,raw,echo=0,link={End("device")}") { UseShellExecute = false });
			// Polls up to 300 times 100 ms, that is 30 s, for both links. If they never appear,
			// the test fails later, when it opens the port.
			for (int i = 0; i < 300 && !(File.Exists(End("program")) && File.Exists(End("device"))); i++)
				System.Threading.Thread.Sleep(100);
		}

		public void Dispose()
		{
			// Waits for the process to end before deleting the folder that holds its links.
			socat.Kill();
			socat.WaitForExit();
			Directory.Delete(dir, true);
		}

		internal string End(string name) => Path.Combine(dir, name);

		/// <summary>
		/// The port settings of the program's end of the link.
		/// </summary>
		internal AppSettingsComm ProgramSettings()
		{
			AppSettingsComm settings = new AppSettingsComm();
			// Reset gives the default port settings, and only the port is pointed at the program's
			// end.
			settings.Reset();
			settings.Port = End("program");
			return settings;
		}

		/// <summary>
		/// The device's end of the link, open.
		/// </summary>
		internal SerialPort OpenDevice()
		{
			// With a 5 s read timeout, a Read whose bytes never arrive throws instead of blocking
			// the test.
			SerialPort device = new SerialPort(End("device"), 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 5000 };
			device.Open();
			return device;
		}

		internal static byte[] Read(SerialPort port, int count)
		{
			byte[] buffer = new byte[count];
			// SerialPort.Read returns what is available, at least one byte, so the loop gathers
			// partial reads. For example, four bytes may come as one and then three.
			for (int n = 0; n < count; )
				n += port.Read(buffer, n, count - n);
			return buffer;
		}

		[Fact]
		public async Task PowerOnExchangesBytesWithTheDeviceAndPowerOffRunsTheCloseHandlers()
		{
			AppSettingsComm settings = ProgramSettings();
			Channel channel = new Channel();
			BlockingCollection<LogEventArgs> events = new BlockingCollection<LogEventArgs>();
			channel.OnEventChannel += (sender, e) => events.Add(e);
			channel.Open(settings);
			Assert.Equal(settings.Port, channel.PortName);

			using (SerialPort device = OpenDevice())
			{
				device.Write(new byte[] { 0x7E, 0x01, 0x00, 0xFF }, 0, 4);
				List<byte> received = new List<byte>();
				// The four bytes may be split across several Received events, so they are gathered
				// until all have arrived, each wait lasting up to 5 s.
				while (received.Count < 4)
				{
					Assert.True(events.TryTake(out LogEventArgs e, 5000), "nothing was received");
					Assert.Equal(LogEventType.Received, e.Type);
					received.AddRange(e.Data);
				}
				Assert.Equal(new byte[] { 0x7E, 0x01, 0x00, 0xFF }, received);

				channel.Send(new byte[] { 0x55, 0xAA });
				Assert.True(events.TryTake(out LogEventArgs sent, 5000));
				Assert.Equal(LogEventType.Sent, sent.Type);
				// SentCount counts bytes, not calls: one send of two bytes gives 2.
				Assert.Equal(2, channel.SentCount);
				Assert.Equal(new byte[] { 0x55, 0xAA }, Read(device, 2));
			}

			channel.Close();
			// Closing raises an Info event whose message is the port name followed by " closed".
			Assert.True(events.TryTake(out LogEventArgs closed, 5000));
			Assert.Equal(LogEventType.Info, closed.Type);
			Assert.Equal(settings.Port + " closed", closed.Message);
			Assert.False(channel.IsOpen);
			Assert.Null(channel.PortName);
		}

		[Fact]
		public async Task PowerOnAPortThatDoesNotExistReturnsLeavesTheChannelClosedAndShowsTheError()
		{
			MainViewModel vm = new MainViewModel();
			// The settings are the shared instance, so the original port is restored in finally
			// even when the wait fails.
			AppSettingsComm comm = ApplicationOptions.instance().Settings.CommSettings;
			string port = comm.Port;
			comm.Port = End("missing");
			// Running the command on a worker task lets a hang show up as the 5 s timeout instead
			// of blocking the test.
			Task power = Task.Run(() => vm.CommandPower.Execute(null));
			try
			{
				Assert.Same(power, await Task.WhenAny(power, Task.Delay(5000)));
			}
			finally
			{
				comm.Port = port;
			}
			await power;
			Assert.False(vm.AppData.Channel.IsOpen);
			Assert.Null(vm.AppData.Channel.PortName);
			Assert.Equal(StatusType.ERROR, vm.StatusInfoType);
		}

		[Fact]
		public void LoggedLinesAreHexOrTextInTheCodePageAndFollowThePrintSettings()
		{
			// Under code page 936 the bytes 4F 4B D6 D0 are O, K and one two-byte character. The
			// output is hex or text depending on ViewPrintHex.
			AppSettingsGeneral settings = new AppSettingsGeneral { CommEncodingCodePage = 936, ViewPrintHex = true, ViewPrintTimestamp = false, ViewPrintOutputData = true, ViewPrintError = true };
			LogEventArgs received = new LogEventArgs(LogEventType.Received, Encoding.GetEncoding(936).GetBytes("OK\u4e2d"), null);
			Assert.Equal("Received: 4F 4B D6 D0", received.ToLine(settings));
			settings.ViewPrintHex = false;
			Assert.Equal("Received: OK\u4e2d", received.ToLine(settings));
			settings.ViewPrintTimestamp = true;
			// The timestamp comes first, formatted HH:mm:ss.fff and followed by a space.
			Assert.Equal(received.Time.ToString("HH:mm:ss.fff ") + "Received: OK\u4e2d", received.ToLine(settings));

			// Sent data and errors are printed only when asked; received data always.
			LogEventArgs sent = new LogEventArgs(LogEventType.Sent, new byte[] { 0x31 }, null);
			LogEventArgs error = new LogEventArgs(LogEventType.Error, null, "Frame");
			settings.ViewPrintTimestamp = false;
			Assert.Equal("Sent: 1", sent.ToLine(settings));
			Assert.Equal("Error: Frame", error.ToLine(settings));
			settings.ViewPrintOutputData = false;
			settings.ViewPrintError = false;
			// ToLine returns null for a line the settings suppress.
			Assert.Null(sent.ToLine(settings));
			Assert.Null(error.ToLine(settings));
			Assert.NotNull(received.ToLine(settings));
		}
	}
}
