using System;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Dashboard.Controls.Dialogs
{
    /// <summary>
    /// Shows the full text of a widget's error (message and stack trace).
    /// </summary>
    public class ErrorInfoWpf : Window
    {
        private readonly TextBox tbError = new TextBox
        {
            IsReadOnly = true,
            TextWrapping = TextWrapping.Wrap,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };

        public ErrorInfoWpf()
        {
            Title = "Error";
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = tbError;
        }

        public void Init(Exception error)
        {
            tbError.Text = error == null ? string.Empty : error.ToString();
        }
    }
}
