using System;
using System.IO;
using Microsoft.Win32;

namespace LicenseActivation
{
    /// <summary>
    /// File side of the offline activation: picking a licence certificate and importing it.
    /// </summary>
    internal static class FileOperator
    {
        public static readonly CertificateStore Certificate = new CertificateStore(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cysavik", "License.cer"));

        /// <summary>
        /// Returns the chosen file, or null when the user cancels.
        /// </summary>
        public static string SelectCertificateFile()
        {
            var dialog = new OpenFileDialog { Filter = "Licence certificate (*.cer;*.lic)|*.cer;*.lic|All files (*.*)|*.*" };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        /// <summary>
        /// Keeps the imported certificate at one place. Copying it there proves nothing: whoever
        /// checks the licence must verify the maker's signature in it.
        /// </summary>
        internal class CertificateStore
        {
            public CertificateStore(string path)
            {
                Path = path;
            }

            public string Path { get; }

            public void Import(string fileName)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
                File.Copy(fileName, Path, true);
            }
        }
    }
}
