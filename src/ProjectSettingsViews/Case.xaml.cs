/*
 * Lets the user edit the case-printing options of an AppSettingsProject. Assigning Settings makes
 * it the DataContext and, when it is non-null, InitUI copies the stored separator index, the
 * custom separator text and five print flags into the controls. Picking a row in the separator
 * combo builds the matching separator object into CasePrintSeperator, row 0 to row 7.
 * ApplyProjectSettings copies every control state back into Settings and stores the separator as
 * its row index.
 */
using Cysavik.Kernel;
using System.Windows;
using System.Windows.Controls;

namespace ProjectSettingsViews
{
    /// <summary>
    /// Interaction logic for Case.xaml
    /// </summary>
    internal partial class ProjectSettingsView : UserControl
    {
        public Cysavik.Models.AppSettingsProject Settings
        {
            get { return DataContext as Cysavik.Models.AppSettingsProject; }
            set
            {
                DataContext = value;
                if (value != null)
                    InitUI();
            }
        }

        /// <summary>
        /// Only the separator combo sets this; ApplyProjectSettings keeps the combo index, which
        /// names the same separator, in Settings.CaseProjectPrintSeperator.
        /// </summary>
        public BSCasePrintSeperator CasePrintSeperator { get; set; }

        public ProjectSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        public void ApplyProjectSettings()
        {
            // Does nothing when Settings is null, so no control is read.
            if (Settings == null)
                return;
            // The separator is kept as its combo index; -1 (no selection) keeps the old value.
            if (comboBoxCaseProjectPrintSeperator.SelectedIndex >= 0)
                Settings.CaseProjectPrintSeperator = comboBoxCaseProjectPrintSeperator.SelectedIndex;
            // The custom text is saved whichever separator is chosen, so it survives a switch to
            // another row and back.
            Settings.CaseProjectPrintSeperatorCustom = textBoxCaseProjectPrintSeperatorCustom.Text;
            // A null (indeterminate) IsChecked on any of these boxes is stored as false.
            Settings.CaseProjectPrintHead = checkBoxCaseProjectPrintHead.IsChecked == true;
            Settings.CaseProjectPrintStartTime = checkBoxCaseProjectPrintStartTime.IsChecked == true;
            Settings.CaseProjectPrintExecuteTime = checkBoxCaseProjectPrintExecuteTime.IsChecked == true;
            Settings.CaseProjectPrintFrame = checkBoxCaseProjectPrintFrame.IsChecked == true;
            Settings.CaseProjectPrintResult = checkBoxCaseProjectPrintResult.IsChecked == true;
        }

        /// <summary>
        /// 初始界面
        /// </summary>
        private void InitUI()
        {
            // The stored separator is cast to int to give the combo row, for example 2 selects the
            // third row, which the selection handler turns into BSCasePrintSeperatorShortLine.
            comboBoxCaseProjectPrintSeperator.SelectedIndex = (int)Settings.CaseProjectPrintSeperator;
            textBoxCaseProjectPrintSeperatorCustom.Text = Settings.CaseProjectPrintSeperatorCustom;
            checkBoxCaseProjectPrintHead.IsChecked = Settings.CaseProjectPrintHead;
            checkBoxCaseProjectPrintStartTime.IsChecked = Settings.CaseProjectPrintStartTime;
            checkBoxCaseProjectPrintExecuteTime.IsChecked = Settings.CaseProjectPrintExecuteTime;
            checkBoxCaseProjectPrintFrame.IsChecked = Settings.CaseProjectPrintFrame;
            checkBoxCaseProjectPrintResult.IsChecked = Settings.CaseProjectPrintResult;
        }

        /// <summary>
        /// Each row index maps to one separator type, so the combo's rows must stay in this order;
        /// -1 or any index above 7 matches no case and leaves CasePrintSeperator unchanged.
        /// </summary>
        private void comboBoxCaseProjectPrintSeperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (comboBoxCaseProjectPrintSeperator.SelectedIndex)
            {
                case 0: CasePrintSeperator = new BSCasePrintSeperator(); break;
                case 1: CasePrintSeperator = new BSCasePrintSeperatorEmptyLine(); break;
                case 2: CasePrintSeperator = new BSCasePrintSeperatorShortLine(); break;
                case 3: CasePrintSeperator = new BSCasePrintSeperatorLongLine(); break;
                case 4: CasePrintSeperator = new BSCasePrintSeperatorOne2One(); break;
                case 5: CasePrintSeperator = new BSCasePrintSeperatorOne2Two(); break;
                case 6: CasePrintSeperator = new BSCasePrintSeperatorOne2Three(); break;
                case 7: CasePrintSeperator = new BSCasePrintSeperatorCustom(); break;
            }
        }
    }
}
