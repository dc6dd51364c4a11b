using System.IO;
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
        /// Writes the report file. Filling the template with the report data is not written yet,
        /// so the file holds the template as it is.
        /// </summary>
        public void Save(string fileName)
        {
            basics.Template.CopyTo(fileName, true);
        }
    }
}
