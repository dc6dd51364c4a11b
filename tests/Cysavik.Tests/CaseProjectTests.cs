/*
 * Tests of saving and opening case projects through CaseProjectFile, of the project's changed flag
 * and title, of choosing the last project at start, of the registry's depth-first case walk and of
 * the recent-files list. One sample registry holds a two-level tree, a category, a variable and a
 * case with a null respond channel, so a round trip can be compared field by field. Opening a file
 * moves the id counter past the file's ids, so ids are kept far above those the other tests use.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cysavik.Kernel;
using Cysavik.Models;
using Cysavik.Services;
using Xunit;

namespace Cysavik.Tests
{
	public class CaseProjectTests
	{
		/// <summary>
		/// Sample ids run from Base + 1 to Base + 6, with Base + 5 left unused.
		/// </summary>
		const int Base = 7000000;

		// s (suite) { a, b (suite) { b1 } }, c; ids from id0 + 1 on.
		static BSCaseRegistry Sample(int id0 = Base)
		{
			BSCaseRegistry r = new BSCaseRegistry() { Name = "P", Description = "D", WorkMode = BSCaseRegistry.BSC_WORKMODE_DUPLEX };
			BSCase s = new BSCase() { Id = id0 + 1, Name = "s", Type = BSCaseType.BS_CASESUITE };
			BSCase c = new BSCase() { Id = id0 + 6, Name = "c", Request = "R", Respond = new[] { "x", null, "z" } };
			r.Cases.Add(s);
			r.Cases.Add(c);
			BSCase b = new BSCase() { Name = "b", Type = BSCaseType.BS_CASESUITE };
			// With explicit ids, a goes in at index 0 of s and b at index 1. b1 is attached to b
			// once b is already in s.
			new BSCase() { Name = "a", Script = "return 1;" }.AttachTo(s, 0, id0 + 2);
			b.AttachTo(s, 1, id0 + 3);
			new BSCase() { Name = "b1" }.AttachTo(b, 0, id0 + 4);
			r.AddCaseCategory("cat");
			r.CaseVariables.Add(new BSCaseVariable() { Name = "v", Value = "1", ValueMask = "FF" });
			return r;
		}

		/// <summary>
		/// Joins the names with commas, to compare a walk against one string.
		/// </summary>
		static string Names(IEnumerable<BSCase> cases) => string.Join(",", cases.Select(c => c.Name));

		static string Walk(BSCaseRegistry r, BSCase root, System.Predicate<BSCase> filter)
		{
			List<BSCase> seen = new List<BSCase>();
			// A null current case starts at the first case under root, or of the whole registry
			// when root is null. Each later call steps on from the last case returned, and null
			// ends the walk.
			for (BSCase c = r.GetNextCase(root, null, filter); c != null; c = r.GetNextCase(root, c, filter))
				seen.Add(c);
			return Names(seen);
		}

		[Fact]
		public void AProjectSavedAndOpenedComesBackWithItsTreeAndNewCasesGetUnusedIds()
		{
			string file = Path.GetTempFileName();
			AppSettings settings = new AppSettings();
			CaseProjectFile project = new CaseProjectFile(settings);
			// Ids above those of the other tests, so the counter cannot already be past them.
			const int Base = CaseProjectTests.Base * 2;
			Assert.True(project.Save(Sample(Base), file));

			BSCaseRegistry r = project.Open(file);
			Assert.Equal("P", r.Name);
			Assert.Equal("D", r.Description);
			Assert.Equal(BSCaseRegistry.BSC_WORKMODE_DUPLEX, r.WorkMode);
			Assert.Equal("cat", r.GetCaseCategory(1).Name);
			Assert.Equal("1", r.CaseVariables.Single().Value);
			Assert.Equal("FF", r.CaseVariables.Single().ValueMask);
			// The order s,a,b,b1,c shows that each child went back under its parent in its saved
			// place.
			Assert.Equal("s,a,b,b1,c", Walk(r, null, null));
			// The null middle channel comes back as null, not as an empty string.
			Assert.Equal(new[] { "x", null, "z" }, r.GetCase(Base + 6).Respond);
			Assert.Equal("return 1;", r.GetCase(Base + 2).Script);
			BSCase b = r.GetCase(Base + 3);
			Assert.Equal(BSCaseType.BS_CASESUITE, b.Type);
			Assert.Same(b, r.GetCase(Base + 4).Parent);
			Assert.Same(r.GetCase(Base + 1), b.Parent);
			// A top-level case has no Parent after loading.
			Assert.Null(r.GetCase(Base + 1).Parent);

			// The id counter has moved past the file's ids, and Detach works on the loaded tree.
			BSCase added = new BSCase() { Name = "new" };
			// Given -1 for the id, AttachTo takes the next id from the counter, which the
			// assertion below shows lies past the file's ids.
			added.AttachTo(b, 1, -1);
			Assert.True(added.Id > Base + 6);
			r.GetCase(Base + 2).Detach();
			// a has left s, and new sits after b1 inside b.
			Assert.Equal("s,b,b1,new,c", Walk(r, null, null));
			File.Delete(file);
		}

		[Fact]
		public void TheMainWindowModelAttachesTheProjectItOpensAtStartAndTitlesIt()
		{
			// MainViewModel opens its project from the shared ApplicationOptions settings when it
			// is built, so this test reads and changes those shared settings.
			MainViewModel vm = new MainViewModel();
			Assert.Same(vm.AppData.Case, vm.VMCaseRegistry.CaseRegistry);
			// A new selection reaches OnPropertyChnaged_Case but is no change of the project.
			vm.AppData.Case.SelectedItem = new BSCase();
			// The title is "Cysavik - " followed by the name that a new CaseProjectFile over the
			// same settings reports.
			Assert.Equal("Cysavik - " + new CaseProjectFile(ApplicationOptions.instance().Settings).Name, vm.Title);
			Assert.DoesNotContain("*", vm.Title);
			// A variable added is a change of the project.
			vm.AppData.Case.CaseVariables.Add(new BSCaseVariable() { Name = "v" });
			Assert.True(ApplicationOptions.instance().Settings.ProjectSettings.CaseProjectIsChanged);
			Assert.EndsWith("*", vm.Title);
			// The Case Variables command shows the variable view.
			Assert.PropertyChanged(vm, nameof(vm.ShowCaseVariableView), () => vm.CommandShowCaseVariableView.Execute(null));
		}

		[Fact]
		public void AMissingOrBrokenFileDoesNotOpenAndLeavesTheRecentFiles()
		{
			string file = Path.GetTempFileName();
			AppSettings settings = new AppSettings();
			CaseProjectFile project = new CaseProjectFile(settings);
			Assert.True(project.Save(Sample(), file));
			// The project is marked changed before the failing opens, to show that they leave the
			// flag set.
			project.MarkChanged("Cases");

			// Open returns null both for a file that does not exist and for XML that does not
			// parse.
			Assert.Null(project.Open(file + ".missing"));
			File.WriteAllText(file, "<BSCaseRegistry><Cases><BSCase>");
			Assert.Null(project.Open(file));
			// A case whose parent is not in the file, and two cases with one id.
			File.WriteAllText(file, "<BSCaseRegistry><Cases><BSCase><Id>5</Id><ParentId>4</ParentId></BSCase></Cases></BSCaseRegistry>");
			Assert.Null(project.Open(file));
			File.WriteAllText(file, "<BSCaseRegistry><Cases><BSCase><Id>5</Id></BSCase><BSCase><Id>5</Id></BSCase></Cases></BSCaseRegistry>");
			Assert.Null(project.Open(file));

			// None of the four failures added a recent file, and the file name and changed flag
			// are still those from before them.
			Assert.Empty(settings.MRUSettings.MRUFiles);
			Assert.Equal(file, settings.ProjectSettings.CaseProjectFileName);
			Assert.True(settings.ProjectSettings.CaseProjectIsChanged);
			// A file that cannot be written keeps the project as it was.
			Assert.False(project.Save(Sample(), Path.Combine(file + ".dir", "x.xml")));
			Assert.Equal(file, settings.ProjectSettings.CaseProjectFileName);
			File.Delete(file);
		}

		[Fact]
		public void TheChangedFlagFollowsEditsSavesAndNewButNotTheSelection()
		{
			AppSettings settings = new AppSettings();
			CaseProjectFile project = new CaseProjectFile(settings);
			// Changes of SelectedItem and CaseRegistry leave the project unmarked, while a Name
			// change adds " *".
			project.MarkChanged("SelectedItem");
			project.MarkChanged("CaseRegistry");
			Assert.Equal("Untitled", project.Name);
			project.MarkChanged("Name");
			Assert.Equal("Untitled *", project.Name);

			string file = Path.GetTempFileName();
			Assert.True(project.Save(new BSCaseRegistry(), file));
			// After a save the name is the file name without its extension, with no mark.
			Assert.Equal(Path.GetFileNameWithoutExtension(file), project.Name);
			// New returns to an untitled, unmarked project.
			project.New();
			Assert.Equal("Untitled", project.Name);
			File.Delete(file);
		}

		[Fact]
		public void AtStartTheLastProjectOpensOnlyWhenTheSettingsAskForIt()
		{
			string file = Path.GetTempFileName();
			AppSettings settings = new AppSettings();
			CaseProjectFile project = new CaseProjectFile(settings);
			Assert.True(project.Save(Sample(), file));
			// A recent entry whose file does not exist, which Start is expected to drop.
			settings.MRUSettings.Add(file + ".gone");

			// With the settings as created, Start opens the last saved project, and the recent
			// list keeps only that file.
			Assert.Equal("s,a,b,b1,c", Walk(project.Start(), null, null));
			Assert.Equal(new[] { file }, settings.MRUSettings.MRUFiles.Select(m => m.FullName));

			settings.GeneralSettings.OpOpenLastProjectsOnStartup = false;
			// With the option off, Start gives an empty registry and clears the project file name.
			Assert.Empty(project.Start().Cases);
			Assert.Equal("", settings.ProjectSettings.CaseProjectFileName);

			// A last project that no longer loads gives a new one and is forgotten.
			settings.GeneralSettings.OpOpenLastProjectsOnStartup = true;
			settings.ProjectSettings.CaseProjectFileName = file + ".gone";
			Assert.Empty(project.Start().Cases);
			Assert.Equal("", settings.ProjectSettings.CaseProjectFileName);
			File.Delete(file);
		}

		[Fact]
		public void CasesAreWalkedDepthFirstWithinARootAndPastWhatTheFilterRejects()
		{
			BSCaseRegistry r = Sample();
			BSCase s = r.GetCase(Base + 1);
			// Keeps plain cases. A rejected suite is itself skipped, but its children are still
			// walked, which is why b1 shows up below.
			System.Predicate<BSCase> cases = c => c.Type == BSCaseType.BS_BSCASE;

			Assert.Equal("s", r.GetFirstCase().Name);
			Assert.Equal("a", r.GetNextCase(r.GetFirstCase()).Name);
			Assert.Equal("s,a,b,b1,c", Walk(r, null, null));
			// With s as root, the walk covers the cases below s but not s.
			Assert.Equal("a,b,b1", Walk(r, s, null));
			Assert.Equal("a,b1,c", Walk(r, null, cases));
			Assert.Equal("b1", Walk(r, r.GetCase(Base + 3), cases));
			// A current case outside the root ends the walk.
			Assert.Null(r.GetNextCase(s, r.GetCase(Base + 6)));

			List<BSCase> slaves = new List<BSCase>() { s };
			// Appends every case below b, depth first, after what the list already holds.
			r.GetSlaveCases(r.GetCase(Base + 3), slaves);
			Assert.Equal("s,b1", Names(slaves));
			// With only a list, every case of the registry is appended, roots included, and the
			// earlier entries stay.
			r.GetSlaveCases(slaves);
			Assert.Equal("s,b1,s,a,b,b1,c", Names(slaves));
		}

		[Fact]
		public void RecentFilesPutTheLatestFirstOnceAndKeepAtMostMaxCount()
		{
			AppSettingsMRU mru = new AppSettingsMRU() { MaxCount = 3 };
			string kept = Path.GetTempFileName();
			foreach (string f in new[] { kept, "b", "c", "B", "d" })
				mru.Add(f);
			// Five adds with MaxCount 3 leave the latest three, newest first.
			Assert.Equal(new[] { "d", "B", "c" }, mru.MRUFiles.Select(m => m.FullName));

			// Adding kept again puts it first and pushes c out, leaving kept, d, B. Remove("b")
			// then takes out B, so names match without regard to case.
			mru.Add(kept);
			mru.Remove("b");
			Assert.Equal(new[] { kept, "d" }, mru.MRUFiles.Select(m => m.FullName));
			// Refresh drops entries whose file does not exist, leaving only the temp file.
			mru.Refresh();
			Assert.Equal(new[] { kept }, mru.MRUFiles.Select(m => m.FullName));
			mru.Reset();
			Assert.Empty(mru.MRUFiles);
			File.Delete(kept);
		}
	}
}
