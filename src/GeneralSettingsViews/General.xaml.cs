/*
 * Lets the user edit an AppSettingsGeneral object. Assigning Settings makes it the DataContext
 * and, when it is non-null, InitUI fills the encoding combo from Encoding.GetEncodings() and
 * copies the stored values into the controls. The check box handlers write their flag into
 * Settings when they fire, and the folder browser writes the chosen path at once. The encoding,
 * the result directory text and the size limit are written back only by ApplySettings. The stream
 * type is held apart from Settings and is read and written only through GetStreamType and
 * SetStreamType.
 */
using Cysavik;
using Cysavik.Kernel;
using Cysavik.Models;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace GeneralSettingsViews
{
    /// <summary>
    /// General.xaml 的交互逻辑
    /// </summary>
    internal partial class GeneralSettingsView : UserControl
    {
        public Cysavik.Models.AppSettingsGeneral Settings
        {
            get { return DataContext as Cysavik.Models.AppSettingsGeneral; }
            set
            {
                DataContext = value;
                if (value != null)
                    InitUI();
            }
        }

        /// <summary>
        /// Kept parallel to comboBoxCharEncodingType.Items: entry i is the EncodingInfo whose name
        /// is shown in row i, so ApplySettings can turn the selected row back into a code page.
        /// </summary>
        private List<EncodingInfo> m_charEncodingList;

        /// <summary>
        /// 流协议类型
        /// </summary>
        private BSStreamType m_streamType = BSStreamType.WebSocket;

        public GeneralSettingsView()
        {
            // Created before InitializeComponent so the list exists before any Settings assignment
            // can call InitUI.
            m_charEncodingList = new List<EncodingInfo>();
            InitializeComponent();
        }

        public BSStreamType GetStreamType()
        {
            return m_streamType;
        }

        public void SetStreamType(BSStreamType value)
        {
            m_streamType = value;
        }

        /// <summary>
        /// Does nothing when Settings is null.
        /// </summary>
        public void ApplySettings()
        {
            if (Settings == null)
                return;
            // SelectedIndex is -1 when no entry matched the current encoding, and in that case
            // CommEncodingCodePage keeps its old value.
            if (comboBoxCharEncodingType.SelectedIndex >= 0)
                Settings.CommEncodingCodePage = m_charEncodingList[comboBoxCharEncodingType.SelectedIndex].CodePage;
            Settings.StorageSaveResultDir = textBoxStorageSaveResultDir.Text;
            // Text that long.TryParse rejects, such as "10MB" or an empty box, leaves the stored
            // limit unchanged, while "1048576" stores 1048576.
            if (long.TryParse(textBoxStorageFileSizeLimitValue.Text, out long value))
            {
                Settings.StorageFileSizeLimitValue = value;
            }
        }

        private void InitUI()
        {
            // Both the combo and the list are cleared first, so assigning Settings again rebuilds
            // them instead of appending duplicates and keeps the two indexes aligned.
            comboBoxCharEncodingType.Items.Clear();
            m_charEncodingList.Clear();
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                m_charEncodingList.Add(info);
                comboBoxCharEncodingType.Items.Add(info.GetEncoding().EncodingName);
                // The initial selection is the entry named like the document manager's current
                // encoding, which is Settings.CommEncodingCodePage's. If several entries share a
                // name, the last match wins.
                if (Program.MainWindow.DocumentManagerControl.CurrentEncoding == info.GetEncoding().EncodingName)
                    comboBoxCharEncodingType.SelectedIndex = comboBoxCharEncodingType.Items.Count - 1;
            }
            // Relies on Settings being non-null, which the setter checks before calling InitUI.
            checkBoxRunOnDoubleClick.IsChecked = Settings.OpStimulateOnDoubleClick;
            checkBoxOpenLastProjectsOnStartup.IsChecked = Settings.OpOpenLastProjectsOnStartup;
            checkBoxStorageSaveResult.IsChecked = Settings.StorageSaveResult;
            textBoxStorageSaveResultDir.Text = Settings.StorageSaveResultDir;
            checkBoxStorageFileSizeLimit.IsChecked = Settings.StorageFileSizeLimit;
            // The limit is shown in long's decimal form, which ApplySettings parses back.
            textBoxStorageFileSizeLimitValue.Text = Settings.StorageFileSizeLimitValue.ToString();
        }

        /// <summary>
        /// A null IsChecked (indeterminate) is stored as false.
        /// </summary>
        private void checkBoxRunOnDoubleClick_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Settings == null)
                return;

            if (checkBoxRunOnDoubleClick != null)
                Settings.OpStimulateOnDoubleClick = checkBoxRunOnDoubleClick.IsChecked == true;
        }

        private void checkBoxOpenLastProjectsOnStartup_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Settings == null)
                return;

            if (checkBoxOpenLastProjectsOnStartup != null)
                Settings.OpOpenLastProjectsOnStartup = checkBoxOpenLastProjectsOnStartup.IsChecked == true;
        }

        private void checkBoxStorageSaveResult_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Settings == null)
                return;
            Settings.StorageSaveResult = checkBoxStorageSaveResult.IsChecked == true;
        }

        /// <summary>
        /// The path is written to the text box and straight to Settings; ApplySettings later copies
        /// the text box again, so any edit typed after browsing wins, and cancelling the dialog
        /// changes neither.
        /// </summary>
        private void buttonStorageBrowseResultDir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.Description = "Select the result storage folder";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxStorageSaveResultDir.Text = dialog.SelectedPath;
                    Settings.StorageSaveResultDir = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Only the flag is written here, and the limit value itself is committed by ApplySettings.
        /// </summary>
        private void checkBoxStorageFileSizeLimit_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Settings == null)
                return;
            Settings.StorageFileSizeLimit = checkBoxStorageFileSizeLimit.IsChecked == true;
        }
    }
}
