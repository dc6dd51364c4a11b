/*
 * Activates a license for this machine. The window shows the machine's equipment serial number,
 * and the user enters a user serial number and a license serial number. The activate button
 * disables the inputs and calls IApplicationService.Activate on a background task. If a license
 * comes back, its product and contact details are saved into the executable's appSettings on a
 * thread-pool thread. The status text and the enabled state of the inputs are updated back on the
 * UI thread through the Dispatcher. Editing either serial field resets the status to the welcome
 * text, and the import button imports a certificate file the user selects.
 */
using DevExpress.Data.Utils.ServiceModel;
using DevExpress.Xpf.Core;
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace LicenseActivation
{
    /// <summary>
    /// Interaction logic for LicenseActivationWindow.xaml
    /// </summary>
    internal partial class LicenseActivationWindow
    {
        public LicenseActivationWindow()
        {
            InitializeComponent();
            // The copy button puts this value on the clipboard, and activation sends it as the
            // device serial number.
            textBoxEquipmentSN.Text = MachineIdentity.EquipmentSN;
            SetStatus(Strings.WelcomeActivate);
        }

        void miResetButton_Click(object sender, RoutedEventArgs e)
        {
            textEditUserSN.EditValue = null;
            textEditLicenseSN.EditValue = null;
        }

        void textEditSN_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) 
            => SetStatus(Strings.WelcomeActivate);

        void textEditLicenseSN_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) 
            => SetStatus(Strings.WelcomeActivate);

        void buttonActivate_Click(object sender, RoutedEventArgs e)
        {
            // The inputs are disabled before the task starts so a second click cannot start
            // another activation. They are re-enabled from the Dispatcher callbacks when
            // activation fails.
            textEditLicenseSN.IsEnabled = false;
            buttonActivate.IsEnabled = false;
            textEditUserSN.IsEnabled = false;

            try
            {
                SetStatus(Strings.StatusActivate);

                // The texts are read here on the UI thread because the background task must not
                // touch the controls. The task's lambda uses these copies.
                var deviceSN = textBoxEquipmentSN.Text;
                var userSN = textEditUserSN.Text;
                var licenseSN = textEditLicenseSN.Text;

                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        // A new channel is created on each click. It uses the endpoint
                        // configuration with this name.
                        IApplicationService Service = ServiceChannelHelper.GetServiceChannel<IApplicationService>("NetTcpBinding_IApplicationService");
                        var license = Service.Activate(userSN, licenseSN, deviceSN, "user mode");

                        if (license != null)
                        {
                            // The settings are saved on a separate pool thread, so the status
                            // update below does not wait for the config file to be written.
                            // ConfigurationSaveMode.Modified writes only the settings that
                            // changed.
                            ThreadPool.QueueUserWorkItem(o =>
                            {
                                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                config.AppSettings.Settings["Program Name"].Value = license.ProductName;
                                config.AppSettings.Settings["User SN"].Value = license.UserSN;
                                config.AppSettings.Settings["Company"].Value = license.ContactCompany;
                                config.AppSettings.Settings["Contact"].Value = license.ContactName;
                                config.AppSettings.Settings["Telephone"].Value = license.ContactPhone;
                                config.AppSettings.Settings["Address"].Value = license.ContactAddress;
                                config.Save(ConfigurationSaveMode.Modified);
                            });
                        }
                        Dispatcher.Invoke(() =>
                        {
                            // On success the inputs stay disabled, so the activated serials cannot
                            // be submitted again. A null license enables them again for another
                            // try.
                            textEditUserSN.IsEnabled = textEditLicenseSN.IsEnabled = buttonActivate.IsEnabled = (license == null);
                            SetStatus(license == null ? Strings.StatusActivateFailed : Strings.StatusActivateSuccess);
                        }, DispatcherPriority.Normal);
                    }
                    // A server that cannot be reached fails the activation the same way.
                    catch (Exception ex) when (ex is ServerException || ex is CommunicationException || ex is TimeoutException)
                    {
                        // The handler runs on a pool thread, so the message box and the control
                        // updates are marshalled to the UI thread.
                        Dispatcher.Invoke(() =>
                        {
                            ThemedMessageBox.Show(Strings.Information, Strings.StatusActivateFailed, MessageBoxButton.OK, MessageBoxImage.Error);
                            textEditUserSN.IsEnabled = textEditLicenseSN.IsEnabled = buttonActivate.IsEnabled = true;
                            SetStatus(Strings.StatusActivateFailed);
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                // This catches only errors raised while starting the task. The task is not
                // awaited, so exceptions thrown inside it never reach this block.
                ThemedMessageBox.Show(Strings.Information, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void buttonCopyEquipmentSN_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(textBoxEquipmentSN.Text);
            SetStatus(Strings.DeviceNumberCopied);
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        bool SetStatus(string text)
        {
            this.textBlockStatus.Text = text;
            return true;
        }
        void buttonImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var fileName = FileOperator.SelectCertificateFile();
                // A null file name is treated as no selection, and nothing is imported.
                if (fileName == null)
                    return;
                FileOperator.Certificate.Import(fileName);
            }
            catch (Exception ex)
            {
                // Errors from selecting or importing the certificate are shown to the user instead
                // of being thrown further.
                ThemedMessageBox.Show(Strings.Information, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
