/*
 * Attached property letting any element carry an ImageSource, read and written through the two
 * static accessors, for example from a style or template.
 */
using System.Windows;
using System.Windows.Media;

namespace CyneLin.Zalronix.NoGameUI
{
	static class AttachedImage
	{
		public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached(
			"Source", typeof(ImageSource), typeof(AttachedImage));

		public static ImageSource GetSource(DependencyObject obj)
		{
			return (ImageSource)obj.GetValue(SourceProperty);
		}

		public static void SetSource(DependencyObject obj, ImageSource value)
		{
			obj.SetValue(SourceProperty, value);
		}
	}
}
