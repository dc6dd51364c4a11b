using System.IO;

namespace ReportGenerator.Report
{
    /// <summary>
    /// The template a report is made from.
    /// </summary>
    internal class ReportBasics
    {
        public ReportBasics(FileInfo template)
        {
            Template = template;
        }

        /// <summary>
        /// The template file.
        /// </summary>
        public FileInfo Template { get; }
    }
}
