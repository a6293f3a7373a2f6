/*
 * Dialog bound to an AppSettings instance through DataContext, so edits pass through bindings. The
 * caller reads DialogResult and StartSliding after it closes.
 */
using Cymevio.App.Shell.Logic;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for SlideSettingsWpf.xaml
    /// </summary>
    public partial class SlideSettingsWpf : Window
    {
        public bool StartSliding = false;
        public SlideSettingsWpf()
        {
            InitializeComponent();
        }

        public void Init(AppSettings appSettings)
        {
            DataContext = appSettings;
        }

        /// <summary>
        /// OK inverts whatever StartSliding held, while Start and Stop set it to a fixed value. All
        /// three accept the dialog.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            StartSliding = !StartSliding;
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Cancelling returns false and leaves StartSliding unchanged.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            StartSliding = true;
            DialogResult = true;
            Close();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            StartSliding = false;
            DialogResult = true;
            Close();
        }
    }
}
