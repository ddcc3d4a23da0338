/*
 * Shows a modal message box with one of four button groups and returns the result of the button
 * that was clicked. Show sets a default result for each layout before opening the dialog, so
 * Escape or closing the window returns that default. Button captions come from the Translated
 * properties through data binding on the root layout.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace CyneLin.Zalronix.NoGameUI
{
    /// <summary>
    /// Interaction logic for MyMessageBox.xaml
    /// </summary>
    public partial class MyMessageBox : Window
    {
        /// <summary>
        /// The setter is private: Show stores the default, and only OnButtonClicked overwrites it.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        // Dummy internalization properties
        public string TranslatedYes { get { return "Yes"; } }
        public string TranslatedNo { get { return "No"; } }
        public string TranslatedOK { get { return "OK"; } }
        public string TranslatedCancel { get { return "Cancel"; } }

        private MyMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks until the dialog closes. The result for OK is OK, for OKCancel and YesNoCancel it
        /// is Cancel, and for YesNo it is No, unless a button is clicked.
        /// </summary>
        public static MessageBoxResult Show(string message, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            var window = new MyMessageBox();
            window.message.Text = message;
            window.rootLayout.DataContext = window;
            window.Topmost = true;

            // Startup in the middle of application owner
            if (Application.Current != null && Application.Current.MainWindow != window)
            {
                window.Owner = Application.Current.MainWindow;
            }
                // Or in the center of the screen
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            switch (buttons)
            {
                case MessageBoxButton.OK:
                    window.okButtonGroup.Visibility = Visibility.Visible;
                    window.Result = MessageBoxResult.OK;
                    break;

                case MessageBoxButton.OKCancel:
                    window.okCancelButtonGroup.Visibility = Visibility.Visible;
                    window.Result = MessageBoxResult.Cancel;
                    break;

                case MessageBoxButton.YesNoCancel:
                    window.yesNoCancelButtonGroup.Visibility = Visibility.Visible;
                    window.Result = MessageBoxResult.Cancel;
                    break;

                case MessageBoxButton.YesNo:
                    window.yesNoButtonGroup.Visibility = Visibility.Visible;
                    window.Result = MessageBoxResult.No;
                    break;

                default:
                    throw new NotImplementedException("Unknown MessageBoxButton value");
            }

            window.ShowDialog();
            return window.Result;
        }

        private void OnButtonClicked(object sender, RoutedEventArgs ea)
        {
            // Each button's Tag must hold a MessageBoxResult, or this cast throws.
            Result = (MessageBoxResult)((FrameworkElement)sender).Tag;
            Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape closes without touching Result, so the default set in Show is returned.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
