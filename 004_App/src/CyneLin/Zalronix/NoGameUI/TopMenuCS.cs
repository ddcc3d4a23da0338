/*
 * Turns a panel of menu buttons into one ButtonClick event that carries the clicked child's index,
 * and leaves only that button marked as default. SimulateButtonClick runs the same handler from
 * code, so real and simulated clicks take one path. The other types are plain property holders for
 * grades, their master themes and games, plus wrappers that pass a single theme or game view
 * model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CyneLin.Zalronix.NoGameUI
{
    public partial class TopMenu : StackPanel
    {
        public TopMenu()
            : base()
        {
            // Must run before the labels are set, because it creates the four named buttons.
            InitializeComponent();
            infoButton.Content = "Home";
            setupButton.Content = "Kinect";
            gamesButton.Content = "Games";
            settingsButton.Content = "Settings";
        }

        // Public events

        public event EventHandler<MenuEventArgs> ButtonClick;

        public void SimulateButtonClick(int buttonIndex)
		{
			// Out-of-range indices are silently ignored; for example, index 4 with four children
			// does nothing.
			if (buttonIndex >= 0 && buttonIndex < Children.Count) {
				Button_Click (Children [buttonIndex], new RoutedEventArgs ());
			}
		}

        // Private methods

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            // A child that is not a Button, which SimulateButtonClick can pass, raises no event
            // and leaves the defaults unchanged.
            if (button == null)
            {
                return;
            }

            // Clearing every button first means at most one button is default afterwards.
            ClearDefault();
            button.IsDefault = true;

            // The index counts all panel children, not only buttons, so it matches the index
            // SimulateButtonClick takes.
            int buttonIndex = this.Children.IndexOf(button);

            if (ButtonClick != null)
            {
                ButtonClick(this, new MenuEventArgs
                {
                    ButtonIndex = buttonIndex
                });
            }
        }

        private void ClearDefault()
        {
            foreach (var child in this.Children)
            {
                Button button = child as Button;
                if (button != null)
                {
                    button.IsDefault = false;
                }
            }
        }
    }

    // Public types

    public class MenuEventArgs : EventArgs
    {
        public int ButtonIndex { get; set; }
    }

    public class GradeViewModel
    {
        public int GridColumn { get; set; }
        public int GridRow { get; set; }
        public Thickness Margin { get; set; }
        public string Name { get; set; }
        public string Grade { get; set; }

        public MasterThemeViewModel[] Themes { get; set; }
    }

    public class MasterThemeViewModel
    {
        public string Grade { get; set; }
        public string Name { get; set; }
        public GameViewModel[] Games { get; set; }
    }

    public class GameViewModel
    {
        public string CoreId { get; set; }
        public string UniqueId { get; set; }
        public string Title { get; set; }
        public string GameType { get; set; }
        public bool Available { get; set; }
    }

    public class MasterThemeEventArgs
    {
        public MasterThemeViewModel ViewModel { get; set; }
    }

    public class GameEventArgs
    {
        public GameViewModel ViewModel { get; set; }
    }
}
