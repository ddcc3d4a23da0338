/*
 * Home screen that fills in its description text and two button captions, then reports which of
 * the two buttons was pressed through ButtonClick.
 */
namespace CyneLin.Zalronix.NoGameUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class Home : Grid
    {
        public Home()
        {
            InitializeComponent();

            this.infoLabel.Text = "Zalronix is an exciting series of educational games for Primary School Mathematics. " +
                "It combines natural body exercises with engaging Math problems to make learning a truly enjoyable experience for everyone.";
            this.howtoConnectButton.Content = "How to set up?";
            this.howtoPlayButton.Content = "How to play?";
        }

        public event EventHandler<MenuEventArgs> ButtonClick;

        private void howtoConnectButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Games, the sender passed on is the clicked button rather than this panel.
            if (this.ButtonClick != null)
            {
                // Index 0 means the set-up button; listeners tell the two buttons apart by this
                // number.
                this.ButtonClick(sender, new MenuEventArgs()
                {
                    ButtonIndex = 0,
                });
            }
        }

        private void howtoPlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ButtonClick != null)
            {
                // Index 1 means the how-to-play button.
                this.ButtonClick(sender, new MenuEventArgs()
                {
                    ButtonIndex = 1,
                });
            }
        }
    }
}
