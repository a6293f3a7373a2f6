/*
 * Placeholder visual shown for a component on the design surface: a control whose designImage
 * displays either an ImageSource given by the caller or a bitmap loaded from a relative resource
 * path. The parameterless constructor leaves the image unset.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.Common.Framework.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Visualizing in the form design time
    /// </summary>
    public partial class DesignComponentWpf : BaseComponentWpf
    {

        public DesignComponentWpf()
        {
            InitializeComponent();
        }

        public DesignComponentWpf(ImageSource source)
        {
            InitializeComponent();
            // The caller's image is used as-is, with the sizing that the XAML declares.
            designImage.Source = source;
        }

        public DesignComponentWpf(string imgPath)
        {
            InitializeComponent();
            // The path is relative to "../Resources/", so "chart.png" becomes
            // "../Resources/chart.png".
            designImage.Source = new BitmapImage(new Uri("../Resources/" + imgPath, UriKind.Relative));

            designImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            designImage.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // UniformToFill keeps the image's aspect ratio while covering the whole area, clipping
            // whatever overflows.
            designImage.Stretch = Stretch.UniformToFill;
        }
    }
}
