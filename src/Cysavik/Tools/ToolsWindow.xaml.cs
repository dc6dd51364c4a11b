/*
 * Hosts a single tools window whose tabs hand hex text, parsed by HexText, to the checksum, CRC,
 * DES and hash classes and show the result in a list or text box. A static field keeps the open
 * window, so Open reuses it, and OnClosed clears that field and releases the shared calculator
 * control. Each button's work that can fail on bad input runs through Run, which turns those
 * errors into a warning box.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using Calculator;
using CrcSelection;
using CrcTypes;
using Cysavik.Controls.CrcDiscover;

namespace Cysavik.Tools
{
    /// <summary>
    /// The one tools window: a tab per tool, each calling its plain class. Opening it again brings the
    /// open window forward on the asked tab.
    /// </summary>
    internal partial class ToolsWindow : Window
    {
        /// <summary>
        /// Null while no window is open; Open builds a new window only in that case, and OnClosed
        /// sets it back to null.
        /// </summary>
        private static ToolsWindow current;

        public ToolsWindow()
        {
            InitializeComponent();
            // CalculatorControl.Instance is one element, and a WPF element can have only one
            // parent, so OnClosed has to detach it before another window can host it.
            calculatorHost.Content = CalculatorControl.Instance;
            comboHash.ItemsSource = HashCalculator.Algorithms;
            listAscii.ItemsSource = AsciiCode.Table();
        }

        /// <summary>
        /// Shows the window on the tab whose header is tabName (Calculator, CS, CRC, DES, HASH, ASCII, Unicode).
        /// </summary>
        public static void Open(string tabName)
        {
            if (current == null)
            {
                // Owner keeps the tools window above the main window and closes it with the main
                // window.
                current = new ToolsWindow { Owner = Application.Current.MainWindow };
                current.Show();
            }
            // Headers are compared ignoring case, e.g. "crc" selects the CRC tab; a name with no
            // matching tab gives null.
            current.tabControl.SelectedItem = current.tabControl.Items.OfType<TabItem>().FirstOrDefault(t => string.Equals((string)t.Header, tabName, StringComparison.OrdinalIgnoreCase));
            current.Activate();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The calculator is one shared control, so it leaves this window for the next one.
            calculatorHost.Content = null;
            // A closed WPF window cannot be shown again, so clearing the field makes the next Open
            // build a new one.
            current = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// Runs a tool's action and shows its input errors (bad hex, wrong key length ...) to the user.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                // The action writes its result into a control, so when it throws nothing is shown
                // for that run.
                action();
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is CryptographicException || ex is OverflowException)
            {
                // Only the four exception types in the filter become a warning; any other
                // exception escapes Run.
                MessageBox.Show(ex.Message, "Tools", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private static uint ParseHex(string text)
        {
            // No prefix is accepted: "1021" gives 0x1021; empty or non-hex text throws
            // FormatException and more than eight digits throws OverflowException, both reported
            // by Run.
            return uint.Parse(text.Trim(), NumberStyles.HexNumber);
        }

        private void ButtonCs_Click(object sender, RoutedEventArgs e)
        {
            // The dictionary's key/value pairs become the list rows, one per checksum.
            Run(() => listCs.ItemsSource = Checksum.Compute(HexText.Parse(textCsData.Text)));
        }

        private void ButtonCrcFamily_Click(object sender, RoutedEventArgs e)
        {
            CrcAlgorithmWindow window = new CrcAlgorithmWindow { Owner = this };
            // The family name changes only on OK with a selection; ButtonCrc_Click then uses that
            // text to choose the models.
            if (window.ShowDialog() == true && window.SelectedItem != null)
            {
                textCrcFamily.Text = window.SelectedItem.Name;
            }
        }

        private void ButtonCrc_Click(object sender, RoutedEventArgs e)
        {
            Run(() =>
            {
                byte[] data = HexText.Parse(textCrcData.Text);
                // "Custom" builds one model from the width index cast to DataType, so the combo
                // box order must match that enum, plus polynomial, initial value, final XOR and
                // reflection; any other text names a family.
                var models = textCrcFamily.Text == "Custom"
                    ? new[] { CrcCalculator.Custom((DataType)comboCrcWidth.SelectedIndex, ParseHex(textCrcPolynomial.Text), ParseHex(textCrcIV.Text), ParseHex(textCrcXorV.Text), checkCrcReflection.IsChecked == true) }.ToList()
                    : CrcCalculator.Models(textCrcFamily.Text);
                // A non-empty expected value sends the models to CrcCalculator.Find, and its
                // result replaces the list.
                if (textCrcExpected.Text.Trim().Length > 0)
                {
                    models = CrcCalculator.Find(models, data, ParseHex(textCrcExpected.Text));
                }
                // The CRC is padded to twice the polynomial's Length in hex digits, e.g. Length 2
                // gives format X4.
                listCrc.ItemsSource = models.Select(m => new { m.Name, Crc = CrcCalculator.Compute(m, data).ToString("X" + m.Polynomial.Length * 2) }).ToList();
            });
        }

        private void ButtonDesEncrypt_Click(object sender, RoutedEventArgs e)
        {
            // Key and data come from hex; DesIV returns null for an empty IV box, which makes
            // DesCalculator use ECB.
            Run(() => textDesResult.Text = HexText.Format(DesCalculator.Encrypt(HexText.Parse(textDesKey.Text), DesIV(), HexText.Parse(textDesData.Text))));
        }

        private void ButtonDesDecrypt_Click(object sender, RoutedEventArgs e)
        {
            Run(() => textDesResult.Text = HexText.Format(DesCalculator.Decrypt(HexText.Parse(textDesKey.Text), DesIV(), HexText.Parse(textDesData.Text))));
        }

        private byte[] DesIV()
        {
            // Blank or white-space IV text means ECB; any other text is parsed as the CBC IV.
            return textDesIV.Text.Trim().Length == 0 ? null : HexText.Parse(textDesIV.Text);
        }

        private void ButtonHash_Click(object sender, RoutedEventArgs e)
        {
            // With no algorithm chosen SelectedItem is null, Array.IndexOf finds no match, and the
            // ArgumentException is shown by Run.
            Run(() => textHashResult.Text = HexText.Format(HashCalculator.Compute((string)comboHash.SelectedItem, HexText.Parse(textHashData.Text))));
        }

        private void ButtonToEscapes_Click(object sender, RoutedEventArgs e)
        {
            // Not wrapped in Run: FromEscapes leaves text that is not a full escape unchanged
            // instead of throwing.
            textUnicodeEscapes.Text = UnicodeConverter.ToEscapes(textUnicodeText.Text);
        }

        private void ButtonFromEscapes_Click(object sender, RoutedEventArgs e)
        {
            textUnicodeText.Text = UnicodeConverter.FromEscapes(textUnicodeEscapes.Text);
        }
    }
}
