/*
 * Wraps a carousel of intro pages, passing pages through and moving forward only until the last
 * page.
 */
namespace CyneLin.Zalronix.NoGameUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class Intro : Grid
    {
        public Intro()
        {
            InitializeComponent();
        }

        public void AddPage(FrameworkElement page)
        {
            this.carousel.AddPage(page);
        }

        public bool TryNextPage()
        {
            // Stops at the last page, so the carousel's wrap back to the first is never reached
            // from here; it still returns true if the carousel drops the call because a slide is
            // running.
            if (this.carousel.CurrentPageIndex < this.carousel.PagesCount - 1)
            {
                this.carousel.NextPage();

                return true;
            }

            return false;
        }
    }
}
