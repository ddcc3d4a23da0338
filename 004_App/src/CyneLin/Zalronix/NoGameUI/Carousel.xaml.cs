/*
 * Lays out pages side by side in a horizontally scrolling viewer and slides between them with a
 * 400 ms cubic ease-out animation. One storyboard holds one DoubleAnimation that targets the
 * HorizontalOffset of a ScrollViewerOffsetMediator tied to this viewer, rather than the viewer
 * itself. CurrentPageIndex, NextPage and PreviousPage each set the animation's From and To, then
 * start the storyboard. The isInTransition flag blocks further moves until the storyboard's
 * Completed handler clears it and raises PageChanged.
 */
namespace CyneLin.Zalronix.NoGameUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Represents a carousel UIElement.
    /// </summary>
    public partial class Carousel : ScrollViewer
    {
        /// <summary>
        /// Used as the length of every slide; the position of page n is n times Width.
        /// </summary>
        private readonly TimeSpan transitionDuration = TimeSpan.FromMilliseconds(400);

        private DoubleAnimation animation;

        private Storyboard storyboard;

        private ScrollViewerOffsetMediator mediator;

        /// <summary>
        /// Set when a slide starts and cleared only in storyboard_Completed, so a move requested
        /// mid-slide is dropped rather than queued.
        /// </summary>
        private bool isInTransition = false;

        /// <summary>
        /// Updated when a slide starts, not when it ends, so it already names the target page while
        /// the animation is still running.
        /// </summary>
        private int currentPageIndex = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="Carousel"/> class.
        /// </summary>
        public Carousel()
        {
            InitializeComponent();

            this.container.MouseDown += this.container_MouseDown;

            this.mediator = new ScrollViewerOffsetMediator();
            this.mediator.ScrollViewer = this;

            this.animation = new DoubleAnimation();
            this.animation.Duration = this.transitionDuration;
            this.animation.EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut };

            this.storyboard = new Storyboard();
            this.storyboard.Completed += this.storyboard_Completed;
            this.storyboard.Children.Add(this.animation);

            // The animation target and property must be set before any Begin call, or the
            // storyboard has nothing to animate.
            Storyboard.SetTarget(this.animation, this.mediator);
            Storyboard.SetTargetProperty(this.animation, new PropertyPath("HorizontalOffset"));
        }

        /// <summary>
        /// Gets the index of the current page.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return this.currentPageIndex;
            }

            set
            {
                // Out-of-range, unchanged or mid-transition values return here without changing
                // anything or raising PageChanged.
                if (this.CheckForInvalidPageChange(value))
                {
                    return;
                }

                this.animation.From = this.mediator.HorizontalOffset;
                // Jumps straight to the target page from the current offset, so going from page 0
                // to page 3 is one slide, not three.
                this.animation.To = value * this.Width;
                this.storyboard.Begin();
                this.isInTransition = true;
                this.currentPageIndex = value;
            }
        }

        /// <summary>
        /// Gets the count of the current pages.
        /// </summary>
        public int PagesCount
        {
            get
            {
                return this.container.Children.Count;
            }
        }

        /// <summary>
        /// Occurs when PageChanged is happen.
        /// </summary>
        public event RoutedEventHandler PageChanged;

        public event RoutedEventHandler Click;

        /// <summary>
        /// Add a page (FrameworkElement) to carousel.
        /// </summary>
        /// <param name="page">The page to be added.</param>
        public void AddPage(FrameworkElement page)
        {
            // Pages take the carousel's size when added, so the offset arithmetic (page index
            // times Width) lines up with page edges.
            page.Width = this.Width;
            page.Height = this.Height;

            this.container.Children.Add(page);
        }

        /// <summary>
        /// Clear all pages.
        /// </summary>
        public void ClearPages()
        {
            this.container.Children.Clear();
        }

        /// <summary>
        /// Go to next page.
        /// </summary>
        public void NextPage()
        {
            if (this.isInTransition || this.container.Children.Count == 0)
            {
                return;
            }

            this.animation.From = this.mediator.HorizontalOffset;

            // With three pages 800 wide and an 800 viewport, ScrollableWidth is 1600: at offset
            // 800 the test 800 <= 800 passes and the slide goes to 1600, while at 1600 it fails
            // and the carousel wraps back to 0.
            if (this.mediator.HorizontalOffset <= this.mediator.ScrollViewer.ScrollableWidth - this.Width)
            {
                this.animation.To = this.animation.From + this.Width;
                this.currentPageIndex++;
            }
            else
            {
                this.animation.To = 0;
                this.currentPageIndex = 0;
            }

            this.storyboard.Begin();
            this.isInTransition = true;
        }

        /// <summary>
        /// Go to previous page.
        /// </summary>
        public void PreviousPage()
        {
            if (this.isInTransition || this.container.Children.Count == 0)
            {
                return;
            }

            this.animation.From = this.mediator.HorizontalOffset;

            // Unlike NextPage there is no wrap: at offset 0 the call does nothing and the index
            // stays put.
            if (this.mediator.HorizontalOffset > 0)
            {
                this.animation.To = this.animation.From - this.Width;

                this.storyboard.Begin();
                this.isInTransition = true;
                this.currentPageIndex--;
            }
        }

        private void storyboard_Completed(object sender, EventArgs e)
        {
            this.isInTransition = false;

            // Raised after every finished slide, whichever of the three moving members started it.
            if (this.PageChanged != null)
            {
                this.PageChanged(this, new RoutedEventArgs());
            }
        }

        private bool CheckForInvalidPageChange(int page)
        {
            // Returns true when the change must be ignored; with no pages Count - 1 is -1, so
            // every value is rejected.
            return page < 0 || page > this.container.Children.Count - 1 || page == this.currentPageIndex || this.isInTransition;
        }

        /// <summary>
        /// Any mouse button pressed over the page container raises Click, with the carousel as the
        /// sender.
        /// </summary>
        private void container_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Click != null)
            {
                this.Click(this, new RoutedEventArgs());
            }
        }
    }
}
