using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Cymevio.Shared.Wpf.Controls
{
    /// <summary>
    /// A toolbar button that shows an image in front of its content.
    /// </summary>
    public class ImageButton : Button
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(ImageButton));
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(ImageButton), new PropertyMetadata(16.0));
        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight", typeof(double), typeof(ImageButton), new PropertyMetadata(16.0));

        public ImageButton()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var image = new FrameworkElementFactory(typeof(System.Windows.Controls.Image));
            image.SetBinding(System.Windows.Controls.Image.SourceProperty, FromButton(ImageProperty));
            image.SetBinding(WidthProperty, FromButton(ImageWidthProperty));
            image.SetBinding(HeightProperty, FromButton(ImageHeightProperty));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            content.SetValue(MarginProperty, new Thickness(3, 0, 0, 0));
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(image);
            panel.AppendChild(content);
            ContentTemplate = new DataTemplate { VisualTree = panel };
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public int ImageWidth
        {
            get { return (int)(double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, (double)value); }
        }

        public int ImageHeight
        {
            get { return (int)(double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, (double)value); }
        }

        private static Binding FromButton(DependencyProperty property)
        {
            return new Binding(property.Name) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ImageButton), 1) };
        }
    }
}
