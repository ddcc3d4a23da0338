/*
 * Shows a fixed set of game buttons and reports clicks on any of them through GameClick, with the
 * clicked button's position in the grid.
 */
namespace CyneLin.Zalronix.NoGameUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class GamesEventArgs : EventArgs
    {
        public int GameIndex { get; set; }
    }

    public partial class Games : Grid
    {
        public Games()
        {
            InitializeComponent();

            this.balloonsButton.Content = "Balloons";
            this.sortingButton.Content = "Sorting";
            this.footballButton.Content = "Football";
            this.eventsButton.Content = "Events";
            this.basketsButton.Content = "Baskets";
            this.routesButton.Content = "Routes";
        }

        public event EventHandler<GamesEventArgs> GameClick;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null)
            {
                // The index is the button's position among all of the grid's children in markup
                // order, not its label; moving the buttons or adding other children ahead of one
                // changes the index it reports.
                var buttonIndex = this.Children.IndexOf(button);

                if (this.GameClick != null)
                {
                    this.GameClick(this, new GamesEventArgs()
                    {
                        GameIndex = buttonIndex,
                    });
                }
            }
        }
    }
}
