/*
 * Wraps a carousel with previous, next and close buttons, a row of dot images (one per page) and a
 * timer that turns pages. The dot for the current page is marked by being disabled, and
 * carousel_PageChanged moves that mark. The timer advances a page every ten seconds until the user
 * navigates by hand. Any manual navigation stops it, and nothing restarts it. CloseClick is raised
 * only by the close button, whose visibility IsClosable sets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyneLin.Zalronix.NoGameUI
{
    /// <summary>
    /// Interaction logic for Pager.xaml
    /// </summary>
    public partial class Pager : Grid
    {
        /// <summary>
        /// The timer is created once and started by the first AddPage. Manual navigation and
        /// unloading stop it.
        /// </summary>
        private readonly DispatcherTimer timer;
        private readonly TimeSpan rotationInterval = TimeSpan.FromMilliseconds(10000);

        public Pager()
        {
            InitializeComponent();
            IsClosable = true;
            prevButton.ToolTip = "Previous";
            nextButton.ToolTip = "Next";
            carousel.ToolTip = "Next";
            closeButton.Content = "Close";

            timer = new DispatcherTimer();
            timer.Interval = rotationInterval;
            timer.Tick += timer_Tick;
        }

        public bool IsClosable
        {
            get { return closeButton.Visibility == Visibility.Visible; }
            set { closeButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public event EventHandler<EventArgs> CloseClick;

        /// <summary>
        /// Appends a page and its dot in the same order, so dot index i always matches carousel
        /// page i.
        /// </summary>
        public void AddPage(FrameworkElement page)
        {
            carousel.AddPage(page);

            var dot = new Image { Style = (Style)FindResource("DotImage") };
            dot.MouseDown += dot_MouseDown;
            dots.Children.Add(dot);
            // This re-marks the current page's dot. Adding the first page disables dot 0, and
            // later additions disable the same dot again.
            dots.Children[carousel.CurrentPageIndex].IsEnabled = false;

            if (!timer.IsEnabled)
            {
                timer.Start();
            }
        }

        /// <summary>
        /// The carousel pages and the dots are cleared together, keeping their indices aligned; the
        /// timer is not stopped here.
        /// </summary>
        public void ClearPages()
        {
            carousel.ClearPages();
            dots.Children.Clear();
        }

        private void prevButton_Click(object sender, RoutedEventArgs e)
        {
            carousel.PreviousPage();
            // Stopping the timer here means that once the user navigates by hand, automatic
            // rotation stays off.
            timer.Stop();
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            carousel.NextPage();
            timer.Stop();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            if (CloseClick != null)
            {
                CloseClick(this, EventArgs.Empty);
            }
        }

        private void carousel_Click(object sender, RoutedEventArgs e)
        {
            nextButton_Click(sender, e);
            timer.Stop();
        }

        /// <summary>
        /// Every dot is re-enabled first, then the dot for the new current page is disabled, so
        /// exactly one dot is marked.
        /// </summary>
        private void carousel_PageChanged(object sender, RoutedEventArgs e)
        {
            foreach (UIElement uiElement in dots.Children)
            {
                if (!uiElement.IsEnabled)
                {
                    uiElement.IsEnabled = true;
                }
            }

            dots.Children[carousel.CurrentPageIndex].IsEnabled = false;
        }

        private void dot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The dot's position in the row is the page index it selects.
            var index = dots.Children.IndexOf(sender as UIElement);
            carousel.CurrentPageIndex = index;
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            carousel.NextPage();
        }

        /// <summary>
        /// Stops the timer when the view leaves the tree, so a removed pager no longer turns pages.
        /// </summary>
        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
        }
    }
}
