using System.IO;

namespace Cysavik.Services
{
    /// <summary>
    /// The help that ships inside the program: one page listing the commands of the main window,
    /// written out as an HTML file for the system's viewer.
    /// </summary>
    internal static class HelpPage
    {
        const string Html = @"<!DOCTYPE html>
<html><head><meta charset=""utf-8""><title>Cysavik Help</title></head><body>
<h1>Cysavik Help</h1>
<p>Cysavik tests devices over a serial link: a case project holds test cases, each with a request, the reply it expects and a script; with the port powered on, Stimulate sends the active cases and records their results.</p>
<h2>File</h2><ul>
<li>New / Open Case Project, New / Open Signal Project: start or open a project.</li>
<li>Save Case Project, Save, Save As, Save All, Close: keep or close the open projects.</li>
<li>Settings: general, project and plugin settings. Exit: close the program.</li></ul>
<h2>Edit</h2><ul><li>Cut, Copy, Paste, Delete, Move Up, Move Down, Properties: act on the selection of the current project.</li></ul>
<h2>Run</h2><ul>
<li>Power: open or close the serial port chosen on the toolbar.</li>
<li>Stimulate: send the active cases once. Stimulate Loop: repeat them. Stop, Stop Loop: end a run.</li></ul>
<h2>Tools</h2><ul><li>Calculator, Checksum, CRC, DES, Hash, ASCII Table, Unicode Converter.</li></ul>
<h2>View</h2><ul><li>Case Variables, Case Report, Print Hex, Clear (the output), Pin on Top, Theme.</li></ul>
<h2>Help</h2><ul>
<li>Help: this page. Feedback: send a suggestion, bug or question to the support server.</li>
<li>Register: activate a licence online or import a licence certificate. About: product name and version.</li></ul>
</body></html>";

        /// <summary>
        /// Writes the page to the temp folder and returns its path.
        /// </summary>
        public static string Write()
        {
            string path = Path.Combine(Path.GetTempPath(), "Cysavik", "Help.html");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, Html);
            return path;
        }
    }
}
