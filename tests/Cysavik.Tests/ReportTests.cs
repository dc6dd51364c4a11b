/*
 * Checks the case report. A helper builds a project with a suite of two cases and one recorded
 * outcome. The main view model's Report command turns that project into a report with a row per
 * case. The export writes the rows into a template file, following the shared print settings.
 */
using System;
using System.IO;
using System.Linq;
using Cysavik.Controls;
using Cysavik.Kernel;
using Cysavik.Models;
using Cysavik.Services;
using Cysavik.Utilities;
using ReportGenerator.Report;
using Reporting;
using Xunit;

namespace Cysavik.Tests
{
	public class ReportTests
	{
		// A project whose run the scheduler recorded: a ran 4 times in 100 ms with one failure, b never ran.
		private static BSCaseRegistry Registry()
		{
			// Outcomes is keyed by Id, so each case gets its own Id from NextId for the report to
			// match rows to results.
			BSCase a = new BSCase { Id = BSCase.NextId(), Name = "a", Request = "OK" }, b = new BSCase { Id = BSCase.NextId(), Name = "b" };
			a.Respond[0] = "A1";
			BSCase suite = new BSCase { Id = BSCase.NextId(), Name = "suite", Type = BSCaseType.BS_CASESUITE };
			suite.Children.Add(a);
			suite.Children.Add(b);
			BSCaseRegistry registry = new BSCaseRegistry { Name = "project" };
			registry.Cases.Add(suite);
			// From 4 runs, 100 ms and 1 failure, the report derives a success rate of (4 - 1) / 4
			// = 0.75 and an average of 100 / 4 = 25 ms.
			registry.Outcomes[a.Id] = new GraphParam(null, a.Id, a.Name) { Start = new DateTime(2026, 1, 2, 3, 4, 5), Times = 4, Time = 100, Failures = 1 };
			return registry;
		}

		[Fact]
		public void TheReportHasARowPerCaseWithRatesAndAverages()
		{
			// The Report command shows the report of the open project.
			MainViewModel vm = new MainViewModel();
			vm.VMCaseRegistry.CaseRegistry = Registry();
			// Passes only if executing the command raises a change notice for ShowCaseReport.
			Assert.PropertyChanged(vm, nameof(vm.ShowCaseReport), () => vm.CommandReport.Execute(null));
			Assert.True(vm.ShowCaseReport);
			CaseReport report = vm.VMCaseRegistry.CaseReport;
			// Only the leaf cases get rows, not the suite. Case b, with no outcome, gets zero for
			// both rate and average.
			Assert.Equal(new[] { "a", "b" }, report.GraphParams.Select(p => p.CaseName));
			Assert.Same(report, report.GraphParams[0].Parent);
			Assert.Equal(new[] { 0.75, 25 }, new[] { report.GraphParams[0].SuccessRate, report.GraphParams[0].AverageTime });
			Assert.Equal(new[] { 0.0, 0 }, new[] { report.GraphParams[1].SuccessRate, report.GraphParams[1].AverageTime });
		}

		[Fact]
		public void ExportFillsTheShippedTemplateAsThePrintSettingsAsk()
		{
			// The print settings belong to the shared instance, so the three that the test changes
			// are saved here and restored in finally.
			AppSettingsProject print = ApplicationOptions.instance().Settings.ProjectSettings;
			FileInfo template = new FileInfo(Path.Combine(Info.DirectoryInfo.FullName, "181e44e5-b099-44b2-8b8d-7b1a68cc2c1b"));
			Assert.True(template.Exists);
			string file = Path.GetTempFileName();
			int separator = print.CaseProjectPrintSeperator;
			string custom = print.CaseProjectPrintSeperatorCustom;
			bool result = print.CaseProjectPrintResult;
			try
			{
				// With separator 7, the custom text is what appears between rows.
				print.CaseProjectPrintSeperator = 7;
				print.CaseProjectPrintSeperatorCustom = "=====";
				ReportGenerator.ReportGenerator generator = new ReportGenerator.ReportGenerator(new ReportBasics(template));
				generator.InsertReportData(new CaseReport(Registry()));
				generator.Save(file);
				string[] lines = File.ReadAllLines(file);
				Assert.Equal("project", lines[1]);
				// The row shows the total time with a one-decimal average, Respond[0] as output,
				// and a 75% success rate. Case b, below it, shows "-" for a start it never had.
				Assert.Equal("a\tStart 2026-01-02 03:04:05\tTime 100 ms, average 25.0 ms\tOutput A1, request OK\tRuns 4, failures 1, success 75%", lines[4]);
				Assert.Equal("=====", lines[5]);
				Assert.Equal("b\tStart -\tTime 0 ms, average 0.0 ms\tOutput , request \tRuns 0, failures 0, success 0%", lines[6]);

				// The same generator saved again drops the result column, so the print settings
				// are read at save time.
				print.CaseProjectPrintResult = false;
				generator.Save(file);
				Assert.DoesNotContain("Runs", File.ReadAllText(file));
			}
			finally
			{
				print.CaseProjectPrintSeperator = separator;
				print.CaseProjectPrintSeperatorCustom = custom;
				print.CaseProjectPrintResult = result;
				// GetTempFileName creates the file, so it is always deleted.
				File.Delete(file);
			}
		}
	}
}
