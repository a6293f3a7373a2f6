/*
 * Builds sample gallery items that carry small and large icons loaded from relative URIs, plus
 * text and group, as plain settable properties that raise no change notification.
 */
using System.Windows.Media;

namespace Cymevio.App.Shell.ViewModels.IssueRepros
{
    public class GallerySampleDataItemViewModel : ViewModel
	{
		public ImageSource Icon { get; set; }
		public ImageSource IconLarge { get; set; }
		public string Text { get; set; }
		public string Group { get; set; }

        public GallerySampleDataItemViewModel()
        {

        }

        /// <summary>
        /// Each icon string is parsed as a relative Uri and wrapped in a BitmapImage; a null,
        /// absolute or malformed string throws from the Uri constructor before any item is
        /// returned.
        /// </summary>
        public static GallerySampleDataItemViewModel Create(string icon, string iconLarge, string text, string group)
		{
            return new GallerySampleDataItemViewModel() { Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(icon, System.UriKind.Relative)), IconLarge = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(iconLarge, System.UriKind.Relative)), Text = text, Group = group };
            
        }
	}
}
