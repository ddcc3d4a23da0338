/*
 * Settings view with two license actions, whose texts bind through DataContext = this. Reactivate
 * deletes the license file, opens the activation window and closes the launcher. Transfer removes
 * the license artifacts and then starts a LicenseClient. On success it shuts the application down,
 * and on failure it only shows an error. Both actions ask for a Yes first and do nothing on any
 * other answer.
 */
using System;
using System.Linq;
using System.Windows;
using Audio;

namespace CyneLin.Zalronix.NoGameUI
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings
    {
        public string ReactivateLabel
        {
            get { return "Reactivate"; }
        }

        public string ReactivateDescription
        {
            get { return "Activate Zalronix again. You might be asked to reactivate Zalronix in order to activate additional features that you have purchased."; }
        }

        public string TransferLabel
        {
            get { return "Transfer License"; }
        }

        public string TransferDescription
        {
            get { return "If you plan to use Zalronix on another computer, you must remove the license from this computer. After that, you must wait for support to email you the new license key. In case of problems, write to support@company.example in English."; }
        }

        public Settings()
        {
            InitializeComponent();
            // Setting the DataContext to the control itself lets the XAML bind to the label and
            // description properties.
            DataContext = this;
        }

        private void OnReactivateLicense(object sender, RoutedEventArgs e)
        {
            if (MyMessageBox.Show("This action requires active Internet connection. Continue?", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            // The license file is deleted before the activation window opens.
            LicenseStore.DeleteLicenseFile();

            // Navigate to activation
            var activateWindow = new ActivateWindow();
            activateWindow.Show();

            // Close launcher
            var launcherWindow = Application.Current.Windows.OfType<LauncherWindow>().SingleOrDefault();
            // SingleOrDefault throws if more than one LauncherWindow is open; when none is open,
            // nothing is closed.
            if (launcherWindow != null) launcherWindow.Close();
        }

        private void OnTransferLicense(object sender, RoutedEventArgs ea)
        {
            if (MyMessageBox.Show("This action requires active Internet connection. Continue?", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            // When removing the artifacts fails, only an error is shown, and no request is sent.
            if (!LicenseStore.RemoveLicenseArtifacts())
            {
                MyMessageBox.Show("There was a problem while trying to transfer your license from your computer", MessageBoxButton.OK);
            }
            else
            {
                var client = new LicenseClient();
                // Both callbacks go through Dispatcher.Invoke, so the message box window is
                // created on this control's UI thread, whatever thread the client raises them on.
                client.AddSucceeded((s, e) =>
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        MyMessageBox.Show("Transfer request has been successfully initiated. Please wait while we contact you with a new license key", MessageBoxButton.OK);
                        // The application shuts down only after the user dismisses the success
                        // message, because Show blocks.
                        CoreHelpers.ShutdownApplication();
                    }));
                });
                client.AddFailed((s, e) => this.Dispatcher.Invoke<MessageBoxResult>(() =>
                {
                    return MyMessageBox.Show("There was a problem while trying to transfer your license", MessageBoxButton.OK);
                }));
                client.Start();
            }
        }
    }
}
