namespace CyneLin.Zalronix.NoGameUI
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Carries an animatable HorizontalOffset on to a ScrollViewer, whose own HorizontalOffset is
    /// read-only.
    /// </summary>
    public class ScrollViewerOffsetMediator : FrameworkElement
    {
        /// <summary>
        /// The callback runs only on a change, so setting the default 0.0 never scrolls.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(
            "HorizontalOffset", typeof(double), typeof(ScrollViewerOffsetMediator),
            new PropertyMetadata(0.0, OnHorizontalOffsetChanged));

        public ScrollViewer ScrollViewer { get; set; }

        public double HorizontalOffset
        {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        private static void OnHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mediator = (ScrollViewerOffsetMediator)d;
            // An offset set while ScrollViewer is null is dropped. Assigning ScrollViewer later
            // does not apply the current HorizontalOffset, because it is a plain property.
            if (mediator.ScrollViewer != null)
            {
                mediator.ScrollViewer.ScrollToHorizontalOffset((double)e.NewValue);
            }
        }
    }
}
