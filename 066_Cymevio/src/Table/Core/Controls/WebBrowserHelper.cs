/*
 * Defines an attached Body property so a WPF WebBrowser can be given HTML text through binding.
 * Each change to a non-empty value is rendered with NavigateToString, and GetBody and SetBody are
 * the usual accessors.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
namespace Cymevio.Table.Core.Controls
{
    public static class WebBrowserHelper
    {
        public static readonly DependencyProperty BodyProperty =
        DependencyProperty.RegisterAttached("Body", typeof(string), typeof(WebBrowserHelper), new PropertyMetadata(OnBodyChanged));

        public static string GetBody(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(BodyProperty);
        }

        public static void SetBody(DependencyObject dependencyObject, string body)
        {
            dependencyObject.SetValue(BodyProperty, body);
        }

        private static void OnBodyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null or empty value is ignored and the previous page stays shown; a non-empty
            // value needs the target to be a WebBrowser, or the cast below throws.
            if (string.IsNullOrEmpty((string)e.NewValue))
            {
                return;
            }
            WebBrowser webBrowser = (WebBrowser)d;
            webBrowser.NavigateToString((string)e.NewValue);
        }
    }
}
