// Stand-in for HTML Renderer for WPF (TheArtOfDev.HtmlRenderer.WPF; compile only): HtmlLabel shows its Text as it is.
using System.Windows.Controls;

namespace TheArtOfDev.HtmlRenderer.WPF
{
    public class HtmlLabel : Label
    {
        public string Text
        {
            get => Content as string;
            set => Content = value;
        }
    }
}
