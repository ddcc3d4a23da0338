/*
 * Handlers from the dictionary's templates, each finding its window through the sender's
 * TemplatedParent and then dragging, closing or minimizing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyneLin.Zalronix.Styles
{
	public partial class DefaultStyle : ResourceDictionary
	{
		public DefaultStyle()
		{
			InitializeComponent();
		}

		private void MoveDragHandle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var window = (Window)(((Border)sender).TemplatedParent);
			// A null templated parent leaves the call doing nothing.
			window?.DragMove();
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			var window = (Window)(((Button)sender).TemplatedParent);
			window?.Close();
		}

		private void MinimizeButton_Click(object sender, RoutedEventArgs e)
		{
			var window = (Window)(((Button)sender).TemplatedParent);
			if (window != null) window.WindowState = WindowState.Minimized;
		}
	}
}
