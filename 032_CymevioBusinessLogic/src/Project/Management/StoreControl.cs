/*
 * WPF page that lists store apps and installs the selected one. Init binds the list to the
 * container's app collection and loads the catalogue when a store URL is set. Selecting an app
 * shows its info text and enables Install only when the app has a download link. Installing
 * downloads the file into the app's local folder, records the version on the item and in a text
 * file beside it, and refreshes the list. The container kept by Init supplies both the list and
 * the download, so Init must run before an install.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Cymevio.Business.Logic.Data;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.Logic.Project.Management
{
    /// <summary>
    /// The store page of the project selector: the apps of the store catalogue, each installed
    /// into its folder under the local apps folder. SelectedAppPath is the installed project file
    /// of the selected app, empty while it is not installed.
    /// </summary>
    public class StoreControl : UserControl
    {
        private readonly ListView lvApps = new ListView { SelectionMode = SelectionMode.Single };
        private readonly TextBlock tbInfo = new TextBlock { Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap };
        /// <summary>
        /// Stays disabled until ShowSelected finds an app with a download link.
        /// </summary>
        private readonly Button btnInstall = new Button { Content = "Install", Margin = new Thickness(5), MinWidth = 80, IsEnabled = false };
        private StoreContainer sc;

        public StoreControl()
        {
            var view = new GridView();
            view.Columns.Add(new GridViewColumn { Header = "Name", DisplayMemberBinding = new System.Windows.Data.Binding("Name"), Width = 200 });
            view.Columns.Add(new GridViewColumn { Header = "Version", DisplayMemberBinding = new System.Windows.Data.Binding("CurrentVersion") });
            view.Columns.Add(new GridViewColumn { Header = "Local Version", DisplayMemberBinding = new System.Windows.Data.Binding("LocalVersion") });
            lvApps.View = view;
            // DockPanel gives its last child the remaining space. The button docks right and the
            // info text fills the rest of the bottom bar, while the list fills everything above
            // the bar.
            var bottom = new DockPanel();
            DockPanel.SetDock(btnInstall, Dock.Right);
            bottom.Children.Add(btnInstall);
            bottom.Children.Add(tbInfo);
            var panel = new DockPanel();
            DockPanel.SetDock(bottom, Dock.Bottom);
            panel.Children.Add(bottom);
            panel.Children.Add(lvApps);
            Content = panel;
            lvApps.SelectionChanged += (s, e) => ShowSelected();
            btnInstall.Click += btnInstall_Click;
        }

        public string SelectedAppPath
        {
            get
            {
                var app = lvApps.SelectedItem as NAppInfo;
                // Gives a path only when the file exists there, so an app that is listed but not
                // downloaded yields an empty string.
                return app != null && File.Exists(GetAppFile(app)) ? GetAppFile(app) : string.Empty;
            }
        }

        /// <summary>
        /// Loads the catalogue; an unreachable store leaves the list empty and says why.
        /// </summary>
        public void Init(StoreContainer sc, IStorageService iss)
        {
            this.sc = sc;
            lvApps.ItemsSource = sc.StoreApps;
            try
            {
                // With no URL, no load is attempted and no message is shown; the list shows
                // whatever StoreApps already holds.
                if (!string.IsNullOrEmpty(sc.StoreUrl))
                    sc.LoadStore();
            }
            catch (Exception ex)
            {
                tbInfo.Text = "The store could not be loaded: " + ex.Message;
            }
        }

        private static string GetAppFile(NAppInfo app)
        {
            // The app extension is added only when the name has none; a name that already has an
            // extension is used as is.
            string name = Path.HasExtension(app.Name) ? app.Name : app.Name + StoreContainer.App_Extension;
            // A leading backslash is trimmed from AppFolder because Path.Combine would otherwise
            // treat it as rooted and drop the local apps folder.
            return Path.Combine(StoreContainer.LocalAppsFolder, app.AppFolder.TrimStart('\\'), name);
        }

        private void ShowSelected()
        {
            var app = lvApps.SelectedItem as NAppInfo;
            btnInstall.IsEnabled = app != null && !string.IsNullOrEmpty(app.DownloadLink);
            tbInfo.Text = app != null ? app.StoreInfo : string.Empty;
        }

        /// <summary>
        /// Downloads the app and writes its version file beside it, the file the store reads the
        /// local version from.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            var app = lvApps.SelectedItem as NAppInfo;
            if (app == null)
                return;
            string file = GetAppFile(app);
            // The app's folder is created first because the download writes straight to the target
            // file.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            sc.DownloadFile(app.DownloadLink, file);
            // Success is judged only by the file existing after the download.
            if (!File.Exists(file))
            {
                tbInfo.Text = "Download failed: " + app.DownloadLink;
                return;
            }
            // LocalVersion is updated in memory, and LocalInfo is written next to the app as the
            // app name plus ".txt".
            app.LocalVersion = app.CurrentVersion;
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), app.Name + ".txt"), app.LocalInfo);
            // Refreshing redraws the rows so the new local version shows; ShowSelected then
            // updates the button and the info text again.
            lvApps.Items.Refresh();
            ShowSelected();
        }
    }
}
