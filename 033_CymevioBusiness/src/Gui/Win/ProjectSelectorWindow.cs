/*
 * Runs a modal project picker that lets the user choose a project file from one of several tabs
 * (Browse path, Store, local Center list, Recent list or New project setup) and returns the chosen
 * path. Show builds the window and calls Init to wire services, colours and localized captions. It
 * then stores the demo and recent lists before ShowDialog, so that Window_Loaded can fill the
 * Recent tab through the dispatcher. While the dialog is open, Enabler runs whenever the UI thread
 * goes idle to keep the OK button in step with the active tab. OK_Close writes the choice to the
 * view model, the project service and the static ProjectFilePath, then ends the dialog with true.
 */
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading.Tasks;

using Cymevio.Business.Logic;
using Cymevio.Business.Logic.Data;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;

using Cymevio.Common.Gui;

using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Business.Logic.Project.Management;
using System.Runtime.CompilerServices;

namespace Cymevio.Business.Gui.Win
{
    /// <summary>
    /// Binding source for the dialog: holds the shared store container, the list shown on the
    /// Recent tab and the chosen file path. Only SelectedFile raises PropertyChanged.
    /// </summary>
    public class ProjectSelectorWindowView : INotifyPropertyChanged
    {
        private string _SelectedFile = "";

        public StoreContainer Store { get; set; }

        /// <summary>
        /// Filled only by the window's AddItem on the UI thread, and kept unique by FilePath
        /// because AddItem checks the window's files collection first.
        /// </summary>
        public ObservableCollection<ProjectFile> RecentProjects { get; set; } = new ObservableCollection<ProjectFile>();

        public ProjectSelectorWindowView(StoreContainer sc) {
            Store = sc;
        }

        public string SelectedFile {
            get { return _SelectedFile; }
            // Notifies on every assignment, even when the new value equals the old one.
            set { _SelectedFile = value; NotifyPropertyChanged("SelectedFile"); }
        }
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "") {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public partial class ProjectSelectorWindow : Window
    {
        /// <summary>
        /// Built from AppInfo.AppColor in Init and reused for the title background, every border
        /// and the line drawn in Canvas_Loaded.
        /// </summary>
        private System.Windows.Media.SolidColorBrush brush;

        /// <summary>
        /// Static, so the path picked by the last dialog closed with OK stays readable after the
        /// window is gone; only OK_Close writes it.
        /// </summary>
        public static string ProjectFilePath = string.Empty;
        private ProjectSelectorWindowView psview;
        private AppInfo ai;
        private IProjectService ips;
        private IMessageService ims;
        private IMainService mainService;
        private IConnectionService conservice;
        private bool createNewProject;
        /// <summary>
        /// demoFiles, recentFiles and lastUsedProject are set by Show after Init and read once in
        /// Window_Loaded.
        /// </summary>
        private string[] demoFiles;
        private ObservableCollection<ProjectFile> recentFiles;
        private string lastUsedProject;

        /// <summary>
        /// Paths already added to RecentProjects; AddItem uses it to drop duplicates, such as a
        /// recent entry that is also a demo file.
        /// </summary>
        private readonly ObservableCollection<string> files = new ObservableCollection<string>();

        public ProjectSelectorWindow() {
            InitializeComponent();
        }

        public void Init(Window parent, IMainService mainService, IStorageService iss, IProjectService ips, IConnectionService conservice, IMessageService ims, AppInfo ai, bool createNewProject) {
            this.brush = new System.Windows.Media.SolidColorBrush(ai.AppColor);
            this.borderTitle.BorderBrush = this.brush;
            this.lbTitle.Background = this.brush;

            // The window itself is the first data context; below it is replaced by the view model
            // unless a new project is being created.
            this.DataContext = this;
            this.Owner = parent;
            this.conservice = conservice;
            this.ims = ims;
            this.ips = ips;
            this.ai = ai;
            this.mainService = mainService;
            // In create mode only the New tab remains, so OK_Close and Enabler can only succeed
            // through the setup control's file box.
            if (createNewProject) {
                this.mainTabControl.Items.Remove(tabStore);
                this.mainTabControl.Items.Remove(tabBrowse);
                this.mainTabControl.Items.Remove(tabCenter);
                this.mainTabControl.Items.Remove(tabRecent);
                tabNewProject.IsSelected = true;
                tabNewProject.Focus();
                tabNewProject.BringIntoView();
            }
            else {
                this.tabStore.Visibility = ai.ShowAppCenter ? Visibility.Visible : Visibility.Collapsed;
            }


            Title = mainService.Localize("Project", "ProjectSelector", "Project Selection");
            this.tabBrowse.Header = mainService.Localize("Common", "Browse", "Browse");
            this.tabRecent.Header = mainService.Localize("Project", "Recent", "Recent");
            this.tabStore.Header = mainService.Localize("Project", "Store", "Store");
            this.tabCenter.Header = mainService.Localize("Project", "Center", "Center");
            this.tabNewProject.Header = mainService.Localize("Common", "New", "New");
            btnOK.Content = mainService.Localize("Commands", "Ok", "Ok");
            btnClose.Content = mainService.Localize("Commands", "Cancel", "Cancel");

            if(ai.IsViewerMode) {
                tabNewProject.Visibility = Visibility.Collapsed;
                tabNewProject.Visibility = Visibility.Collapsed;
            }

            bool sv = false;
            string fc = "";
            string pi = "";
            // One store container instance is handed to both the store control and the view model,
            // so both work on the same store state.
            StoreContainer sc = new StoreContainer(iss, ai.ProjectFilterExt, ai.DefaultStoreUrl);
            storeControl.Init(sc, iss);

            psview = new ProjectSelectorWindowView(sc);
 

            // sv is false here, so the setup control receives true together with empty fc and pi
            // strings.
            _ProjectSetupControl.Init(psview, mainService, ips, ai, conservice, ims, !sv, fc, pi);
            _ProjectSetupControl.BorderBrush = this.brush;
            this.borderCenter.BorderBrush = this.brush;
            this.borderRecent.BorderBrush = this.brush;
            storeControl.BorderBrush = this.brush;
            this.borderBrowse.BorderBrush = this.brush;
            this.tabNewProject.BorderBrush = this.brush;
            this.tabRecent.BorderBrush = this.brush;
            this.tabStore.BorderBrush = this.brush;
            this.tabCenter.BorderBrush = this.brush;
            this.tabBrowse.BorderBrush = this.brush;

            if (!createNewProject) {
                this.DataContext = psview;
            }

            // Enabler runs each time the UI thread goes idle, which keeps the OK button current
            // without per-control change handlers. The Closed handler unsubscribes, because
            // ThreadIdle is static and would otherwise keep this window reachable.
            System.Windows.Interop.ComponentDispatcher.ThreadIdle += ComponentDispatcher_ThreadIdle;
            this.Closed += (s, a) => System.Windows.Interop.ComponentDispatcher.ThreadIdle -= ComponentDispatcher_ThreadIdle;

        }

        private void ComponentDispatcher_ThreadIdle(object sender, EventArgs e) {
            Enabler();
        }

        /// <summary>
        /// Only the branch for the visible tab with a usable choice updates SelectedFile. If none
        /// matches, nothing is copied and the dialog stays open. Otherwise the value is copied to the
        /// project service and the static path, and the dialog returns true.
        /// </summary>
        private void OK_Close(RoutedEventArgs e) {
            if (tabBrowse.IsSelected && this.tbProjectFile.Text.Length > 0) {
                psview.SelectedFile = tbProjectFile.Text;
            }
            else if (tabStore.IsSelected && storeControl.SelectedAppPath.Length>0) {
                psview.SelectedFile = storeControl.SelectedAppPath;
            }
            else if (tabCenter.IsSelected && lvLocalProjects.SelectedItems.Count > 0) {
                // Center list items are cast to NAppInfo, and only the first selected item is
                // used.
                NAppInfo pi = (NAppInfo) lvLocalProjects.SelectedItems[0];
                psview.SelectedFile = pi.FilePath;
            }
            else if (tabRecent.IsSelected && lvRecentProjectList.SelectedItems.Count > 0) {
                var pi = (ProjectFile)lvRecentProjectList.SelectedItems[0];
                psview.SelectedFile = pi.FilePath;
            }
            else if (tabNewProject.IsSelected && _ProjectSetupControl.tbProjectFile.Text.Length > 0) {
                psview.SelectedFile = _ProjectSetupControl.tbProjectFile.Text;
            }
            else {
                return;
            }

            ips.Project.ProjectFilePath = psview.SelectedFile;
            ProjectFilePath = psview.SelectedFile;
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Opens the separate setup window with no parent and empty file strings. On success, the
        /// path the setup stored in the project service becomes the selection, and e.Handled
        /// reports whether a project was made.
        /// </summary>
        private bool CreateNewProject(RoutedEventArgs e) {
            if (ProjectSetupWindow.Show(null, mainService, this.ips, this.ai, conservice, ims, false, "", "")) {
                psview.SelectedFile = this.ips.Project.ProjectFilePath;
                e.Handled = true;
                return true;
            }
            else {
                e.Handled = false;
                return false;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e) {
            OK_Close(e);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            Close();
        }

        /// <summary>
        /// Init must run before the three list fields are set, and those fields must be set before
        /// ShowDialog, because Window_Loaded reads them during ShowDialog. Owner is set again to
        /// the same parent Init already used.
        /// </summary>
        public static bool Show(Window parent, IMainService mainService, IStorageService iss, IProjectService ips, IConnectionService ics, IMessageService ims, string[] demoFiles, AppInfo ai, ObservableCollection<ProjectFile> recentFiles, string lastUsedProject, bool createNewProject) {
            ProjectSelectorWindow wnd = new ProjectSelectorWindow();
            wnd.Init(parent, mainService, iss, ips, ics, ims, ai, createNewProject);
            wnd.Owner = parent;

            wnd.demoFiles = demoFiles;
            wnd.recentFiles = recentFiles;
            wnd.lastUsedProject = lastUsedProject;
            wnd.lbTitle.Content = ai.AppTitle;
            wnd.ShowDialog();
            // DialogResult is a nullable bool; after ShowDialog returns from a close that set no
            // result, it reads false, so the cast yields false.
            return (bool) wnd.DialogResult;
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher. A path already listed is ignored;
        /// otherwise an empty Name is replaced by the file name, so a path ending in demo.prj with
        /// Name "" shows as demo.prj.
        /// </summary>
        private void AddItem(ProjectFile projFile, bool selected) {
            if (files.Contains(projFile.FilePath))
                return;
            ((NAppInfo)projFile).Name = ((NAppInfo)projFile).Name != "" ? ((NAppInfo)projFile).Name : System.IO.Path.GetFileName(projFile.FilePath);

            projFile.IsSelected = selected;
            psview.RecentProjects.Add(projFile);
            files.Add(projFile.FilePath);
        }

        /// <summary>
        /// The background task only queues work: every AddItem and every removal runs later on the
        /// UI thread, where the bound collections may be changed. Demo files are queued first, so
        /// they lead the list, and an entry is marked selected when its path equals
        /// lastUsedProject.
        /// </summary>
        public void InitRecentProjects(string[] demoFiles, ObservableCollection<ProjectFile> recentFiles, string lastUsedProject) {
            Task.Factory.StartNew(() => {
                if (demoFiles != null) {
                    foreach (string demoFile in demoFiles) {
                        string df = demoFile;

                        Dispatcher.BeginInvoke((Action)(() => AddItem(new ProjectFile() { FilePath = df }, df.Equals(lastUsedProject))), new object[0]);

                    }
                }

                // Reverse buffers a copy, so removals made by the queued actions do not disturb
                // this loop. The last recent entry is queued first and appears at the top. Entries
                // whose file no longer exists are removed from the caller's list instead of being
                // shown.
                foreach (var item in recentFiles.Reverse()) {
                    Dispatcher.BeginInvoke((Action)(() => {
                        if (File.Exists(item.FilePath)) {
                            this.AddItem(item, item.FilePath.Equals(lastUsedProject));
                        }
                        else {
                            recentFiles.Remove(item);
                        }
                    }), new object[0]);
                  
                }
            });

            // Queued from the calling thread at once, so the Recent tab may be selected before its
            // items arrive; Enabler then selects the first item once the list fills.
            Dispatcher.BeginInvoke((Action)(() => {
                tabRecent.IsSelected = true;
            } ));
        }

        /// <summary>
        /// Only the first path from the open dialog is used. An empty array means nothing was
        /// picked, and SelectedFile keeps its earlier value.
        /// </summary>
        private bool Browse(RoutedEventArgs e) {
            var filter = ai.ProjectFilterOpen;

            var files = GuiUtil.OpenFile(null, filter, false);

            if (files.Length != 0) {
                psview.SelectedFile = files[0];
                e.Handled = true;
                return true;
            }
            else {
                e.Handled = false;
                return false;
            }
        }
        /// <summary>
        /// Forces the Recent tab to be the selected one whenever this handler fires.
        /// </summary>
        private void lvRecentProjectList_Click(object sender, KeyEventArgs e) {
            this.tabNewProject.IsSelected = false;
            this.tabBrowse.IsSelected = false;
            tabRecent.IsSelected = true;
        }

        /// <summary>
        /// Return in a list accepts the choice the same way as the OK button.
        /// </summary>
        private void lvRecentProjectList_KeyPress(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                OK_Close(e);
            }
        }

        private void lvProjectList_KeyPress(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                OK_Close(e);
            }
        }
        /// <summary>
        /// Uses the same tab-and-choice tests as OK_Close, so OK is enabled exactly when OK_Close
        /// would accept the current state.
        /// </summary>
        private void Enabler() {
            if (tabBrowse.IsSelected && this.tbProjectFile.Text.Length > 0) {
                btnOK.IsEnabled = true;
            }
            else if (tabStore.IsSelected && storeControl.SelectedAppPath.Length > 0) {
                    btnOK.IsEnabled = true;
            }
            else if (tabCenter.IsSelected && lvLocalProjects.SelectedItems.Count > 0) {
                btnOK.IsEnabled = true;
            }
            else if (tabRecent.IsSelected && lvRecentProjectList.SelectedItems.Count > 0) {
                btnOK.IsEnabled = true;
            }
            else if (tabNewProject.IsSelected && _ProjectSetupControl.tbProjectFile.Text.Length > 0) {
                btnOK.IsEnabled = true;
            }
            else {
                btnOK.IsEnabled = false;
            }
            // Because Enabler runs on every idle, a cleared selection on a non-empty Recent list
            // is reset to the first item at the next idle.
            if (tabRecent.IsSelected && lvRecentProjectList.SelectedItems.Count == 0) {
                if (lvRecentProjectList.Items.Count > 0) {
                    lvRecentProjectList.SelectedIndex = 0;
                }
            }

        }

        

        private void lvProjectList_SelectionChanged(object sender, SelectionChangedEventArgs e) {

        }


        private void lvRecentProjectList_SelectionChanged(object sender, SelectionChangedEventArgs e) {

        }

        /// <summary>
        /// A double-click accepts the choice just as the OK button does.
        /// </summary>
        private void lvRecentProjectList_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.OK_Close(e);
        }

        private void lvProjectList_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.OK_Close(e);
        }

        private void rbBroseExisting_Click(object sender, RoutedEventArgs e) {
            Enabler();
        }

        private void rbOpenRecent_Click(object sender, RoutedEventArgs e) {
            Enabler();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // ai is null only when the window was loaded without Init; the title and recent list
            // are then left empty.
            if (ai == null)
                return;
            lbTitle.Content = ai.AppTitle;
            InitRecentProjects(demoFiles, recentFiles, lastUsedProject);
        }

        private void btnBrowseFile_Click(object sender, RoutedEventArgs e) {
            Browse(e);
            // The text box is always overwritten with SelectedFile, so after a cancelled browse it
            // shows the previous selection.
            tbProjectFile.Text = psview.SelectedFile;
        }

        private void storeControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            OK_Close(e);
        }

        /// <summary>
        /// Draws one diagonal line from the canvas's top-left to its bottom-right corner in the app
        /// colour, 2 units wide. The size is read once at load, so the line does not follow later
        /// resizing.
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e) {
            System.Windows.Media.StreamGeometry geometry = new System.Windows.Media.StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open()) {
                ctx.BeginFigure(new System.Windows.Point(0, 0), true, true);
                ctx.LineTo(new System.Windows.Point((sender as Canvas).ActualWidth, (sender as Canvas).ActualHeight), true, true);
            }
            var bwidth = new System.Windows.Shapes.Path();
            bwidth.Data = geometry;
            bwidth.Stroke = this.brush;
            bwidth.StrokeThickness = 2;

            (sender as Canvas).Children.Add(bwidth);
            


        }
    }
}
