using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Cysavik.Controls;
using Cysavik.Kernel;
using Cysavik.Models;
using Cysavik.Services;
using Reporting;
using ReportGenerator.Report;

namespace ReportGenerator
{
    /// <summary>
    /// Makes a report file from a template and the data of a case run.
    /// </summary>
    internal class ReportGenerator
    {
        readonly ReportBasics basics;
        CaseReport report;

        public ReportGenerator(ReportBasics basics)
        {
            this.basics = basics;
        }

        /// <summary>
        /// Takes the data the report is filled with.
        /// </summary>
        public void InsertReportData(CaseReport report)
        {
            this.report = report;
        }

        /// <summary>
        /// Writes the template with "{Head}" replaced by the project's name and description and
        /// "{Cases}" by one row per case, the rows apart by the chosen case separator, all as the
        /// project's print settings ask.
        /// </summary>
        public void Save(string fileName)
        {
            AppSettingsProject print = ApplicationOptions.instance().Settings.ProjectSettings;
            string head = print.CaseProjectPrintHead ? report.Registry.Name + Environment.NewLine + report.Registry.Description : "";
            string separator = Separator(print);
            string cases = string.Join(Environment.NewLine + (separator == null ? "" : separator + Environment.NewLine), report.GraphParams.Select(p => Row(p, print)));
            File.WriteAllText(fileName, File.ReadAllText(basics.Template.FullName).Replace("{Head}", head).Replace("{Cases}", cases));
        }

        /// <summary>
        /// The case's name, then its start time, execute time, frames and result when printed.
        /// </summary>
        private string Row(GraphParam p, AppSettingsProject print)
        {
            BSCase c = report.Registry.GetCase(p.CaseId);
            string row = p.CaseName;
            if (print.CaseProjectPrintStartTime)
                row += "\tStart " + (p.Times == 0 ? "-" : p.Start.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            if (print.CaseProjectPrintExecuteTime)
                row += string.Format(CultureInfo.InvariantCulture, "\tTime {0} ms, average {1:F1} ms", p.Time, p.AverageTime);
            if (print.CaseProjectPrintFrame && c != null)
                row += "\tOutput " + c.Respond[c.RespondIndex] + ", request " + c.Request;
            if (print.CaseProjectPrintResult)
                row += string.Format(CultureInfo.InvariantCulture, "\tRuns {0}, failures {1}, success {2:F0}%", p.Times, p.Failures, p.SuccessRate * 100);
            return row;
        }

        /// <summary>
        /// The line between two cases for the separator index of the settings (the order of
        /// BSCasePrintSeperator's kinds); null for none.
        /// </summary>
        private static string Separator(AppSettingsProject print)
        {
            switch (print.CaseProjectPrintSeperator)
            {
                case 1: return "";
                case 2: return new string('-', 20);
                case 3: return new string('-', 60);
                case 4: return string.Concat(Enumerable.Repeat("- ", 20));
                case 5: return string.Concat(Enumerable.Repeat("-  ", 20));
                case 6: return string.Concat(Enumerable.Repeat("-   ", 15));
                case 7: return print.CaseProjectPrintSeperatorCustom;
                default: return null;
            }
        }
    }
}
