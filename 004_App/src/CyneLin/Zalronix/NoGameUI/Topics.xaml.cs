/*
 * Shows the games of one theme, bound through the view model passed to the constructor. It turns a
 * game button click into GameClick with that button's GameViewModel, and a mouse-down on the dock
 * panel into CloseClick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyneLin.Zalronix.NoGameUI
{
    /// <summary>
    /// Interaction logic for Topics.xaml
    /// </summary>
    public partial class Topics : Grid
    {
        public Topics(MasterThemeViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        public event EventHandler<EventArgs> CloseClick;
        public event EventHandler<GameEventArgs> GameClick;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var clickHandler = GameClick;

            // The handler is copied to a local first, and the method does nothing when no one is
            // subscribed or the sender is not a Button.
            if (clickHandler == null || !(sender is Button)) return;

            var button = (Button)sender;

            // Only buttons bound to a GameViewModel raise GameClick; any other data context is
            // ignored.
            if (!(button.DataContext is GameViewModel)) return;

            var viewModel = (GameViewModel)button.DataContext;
            clickHandler(this, new GameEventArgs { ViewModel = viewModel });
        }

        /// <summary>
        /// A left mouse-down on the dock panel raises CloseClick; the launcher responds by going
        /// back to the grades view.
        /// </summary>
        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var handler = CloseClick;

            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }
    }
}
