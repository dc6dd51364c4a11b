/*
 * Tests how application settings are stored. Settings saved to an XML file load back through a new
 * options object, and the loaded object also discovers plugin assemblies and hands their names to
 * the script runner factory. A missing file gives the defaults without failing, a broken file
 * gives the defaults and reports failure, and sections a file lacks keep their defaults.
 * AppSettings.Reset puts every section back to its defaults.
 */
using System;
using System.IO;
using Bootstrap;
using Cysavik.Models;
using Cysavik.Services;
using Xunit;

namespace Cysavik.Tests
{
	public class SettingsTests : IDisposable
	{
		/// <summary>
		/// Each test instance uses its own folder, and Dispose removes it only if a test created
		/// it.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "CysavikSettings" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		[Fact]
		public void SettingsAreSavedAndLoadedBackWithThePlugins()
		{
			// The settings file sits in a subfolder that does not exist yet, so Save succeeding
			// means it creates the folder.
			string file = Path.Combine(dir, "Cysavik", "AppSettings.xml");
			string plugins = Path.Combine(dir, "Plugins");
			Directory.CreateDirectory(plugins);
			File.WriteAllText(Path.Combine(plugins, "Zeta.dll"), "");
			File.WriteAllText(Path.Combine(plugins, "alpha.dll"), "");
			// Only the two assemblies become plugins, sorted by name ignoring case. So "alpha"
			// comes before "Zeta", though 'Z' sorts before 'a' by code.
			File.WriteAllText(Path.Combine(plugins, "readme.txt"), "");

			ApplicationOptions options = new ApplicationOptions(file, plugins);
			AppSettings s = options.Settings;
			s.GeneralSettings.CommEncodingCodePage = 65001;
			s.CommSettings.Port = "COM3";
			s.ViewSettings.ApplicationThemeName = "DarkViolet";
			s.ViewSettings.MainWindowState = AppSettingsWindowState.Maximized;
			s.ProjectSettings.CaseProjectPrintSeperator = 7;
			// This flag is saved as true, but it comes back false after loading.
			s.ProjectSettings.CaseProjectIsChanged = true;
			// The recent-files list is given a path, and its entry's FileName holds only "b.xml".
			s.MRUSettings.Add(Path.Combine("a", "b.xml"));
			Assert.True(options.Save());

			ApplicationOptions loaded = new ApplicationOptions(file, plugins);
			Assert.True(loaded.Load());
			s = loaded.Settings;
			Assert.Equal(65001, s.GeneralSettings.CommEncodingCodePage);
			Assert.Equal("COM3", s.CommSettings.Port);
			Assert.Equal("DarkViolet", s.ViewSettings.ApplicationThemeName);
			Assert.Equal(AppSettingsWindowState.Maximized, s.ViewSettings.MainWindowState);
			Assert.Equal(7, s.ProjectSettings.CaseProjectPrintSeperator);
			// The changed flag lives only for the session.
			Assert.False(s.ProjectSettings.CaseProjectIsChanged);
			Assert.Equal("b.xml", Assert.Single(s.MRUSettings.MRUFiles).FileName);

			// Only the assemblies count, in name order, and their names reach the script runners.
			Assert.Equal(new[] { "alpha", "Zeta" }, loaded.Plugins.ConvertAll(p => p.Name));
			Assert.Equal("Zeta.dll", loaded.Plugins[1].Assembly);
			// Loading also stores the plugin names in the script runner factory, whose state is
			// static and shared across tests.
			Assert.Equal(new[] { "alpha", "Zeta" }, ScriptRunnerFactory.GetPluginNames());
		}

		[Fact]
		public void AMissingOrUnreadableFileGivesTheDefaults()
		{
			string file = Path.Combine(dir, "AppSettings.xml");
			ApplicationOptions options = new ApplicationOptions(file, Path.Combine(dir, "Plugins"));
			// Set before Load so the reset to the 9600 default is visible. With no file, Load
			// still returns true.
			options.Settings.CommSettings.BaudRate = 115200;

			// No file on the first start is no failure; a missing plugin folder means no plugins.
			Assert.True(options.Load());
			Assert.Equal(9600, options.Settings.CommSettings.BaudRate);
			Assert.Empty(options.Plugins);

			Directory.CreateDirectory(dir);
			// A truncated file makes Load return false, and the settings are still reset rather
			// than left at 115200.
			File.WriteAllText(file, "<AppSettings><CommSettings><BaudRate>fast");
			options.Settings.CommSettings.BaudRate = 115200;
			Assert.False(options.Load());
			Assert.Equal(9600, options.Settings.CommSettings.BaudRate);

			// Sections the file lacks keep their defaults.
			File.WriteAllText(file, "<AppSettings><CommSettings><BaudRate>19200</BaudRate></CommSettings></AppSettings>");
			Assert.True(options.Load());
			Assert.Equal(19200, options.Settings.CommSettings.BaudRate);
			Assert.Equal(Globals.DEFAULT_CODE_PAGE, options.Settings.GeneralSettings.CommEncodingCodePage);
			Assert.Equal(1024, options.Settings.ViewSettings.MainWindowWidth);
			Assert.True(options.Settings.ProjectSettings.CaseProjectPrintHead);
		}

		[Fact]
		public void ResetOnAFreshAppSettingsSetsEverySection()
		{
			// Each of the five sections is changed first, so the asserts show that Reset reaches
			// every one.
			AppSettings s = new AppSettings();
			s.GeneralSettings.OpStimulateOnDoubleClick = false;
			s.CommSettings.Period = 50;
			s.ViewSettings.ApplicationThemeName = "DarkViolet";
			s.ProjectSettings.CaseProjectPrintSeperatorCustom = "";
			s.MRUSettings.Add("x.xml");

			s.Reset();

			Assert.True(s.GeneralSettings.OpStimulateOnDoubleClick);
			Assert.Equal((int)CommunicationPeriod.P1000ms, s.CommSettings.Period);
			Assert.Equal("", s.ViewSettings.ApplicationThemeName);
			// The custom separator defaults to 40 dashes.
			Assert.Equal(new string('-', 40), s.ProjectSettings.CaseProjectPrintSeperatorCustom);
			Assert.Empty(s.MRUSettings.MRUFiles);
		}
	}
}
