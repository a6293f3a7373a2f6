/*
 * Builds the main window in its constructor: it creates the MainService, registers itself and the
 * module list with ApplicationContainer, optionally loads module assemblies, initialises the
 * modules and their sub-modules with the service, and then lays out menus, toolbar, explorers,
 * document area and property explorer. Module entries in the menu, toolbar and module list all run
 * through service.ExecuteItem. Once the window has loaded, it opens the start project or asks for
 * one, and each ProjectOpened event refreshes the title, the recent files and the explorers. Slide
 * shows and presentations lend the workbench another document bar until their window closes.
 * Closing first lets the editors save, then offers to save a dirty project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.App.Shell.Controls;
using Cymevio.App.Shell.Dialogs;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Controls;
using Cymevio.Business.Gui.Win;
using Cymevio.Business.Logic;
using Cymevio.Common.Controls;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Utility;

namespace Cymevio.App.Shell
{
    /// <summary>
    /// The main window: menus and a toolbar with the modules and their commands, the explorers
    /// (project, database, modules) on the left, the document area in the middle and the
    /// property explorer on the right. What shows follows the AppInfo flags; the modules named in
    /// AppInfo.Modules are loaded when AppInfo.LoadModules is set.
    /// </summary>
    public class MainFrame : Window
    {
        private readonly AppInfo appInfo;
        private readonly ConfigManager cm;
        private readonly MainService service;
        /// <summary>
        /// The workbench's usual document bar; Present swaps another bar in and puts this one back
        /// when that window closes.
        /// </summary>
        private readonly DocumentBar documents = new DocumentBar();
        private readonly TabControl explorers = new TabControl();
        private readonly ListBox moduleList = new ListBox();
        private readonly TextBlock status = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };
        private ProjectExplorer projectExplorer;
        private DatabaseExplorer databaseExplorer;
        /// <summary>
        /// Filled in the constructor before BuildLayout, BuildMenu and BuildToolBar read it.
        /// </summary>
        private List<BaseModule> modules;

        public MainFrame(AppInfo appInfo, ConfigManager cm)
        {
            this.appInfo = appInfo;
            this.cm = cm;
            service = new MainService(this, appInfo, cm);
            // Set before BuildLayout, which adds the Start tab through the workbench.
            service.Workbench.mainBar = documents;
            PropertyExplorer = new PropertyExplorer();
            ApplicationContainer.Instance.AppMainFrame = this;
            ApplicationContainer.Instance.Modules = appInfo.ModuleList;

            Title = appInfo.AppTitle;
            Width = 1200;
            Height = 800;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (appInfo.AppIcon != null)
                Icon = ImageUtil.CreateImageSource(appInfo.AppIcon.ToBitmap());

            if (appInfo.LoadModules)
            {
                // A module assembly that can't be loaded (a missing dependency) is reported; the
                // program starts with the modules it has.
                try
                {
                    // A failure here is only reported; modules added to the list before it stay,
                    // and the program starts with whatever the list holds.
                    LoadModules();
                }
                catch (Exception ex)
                {
                    var rtl = ex as System.Reflection.ReflectionTypeLoadException;
                    // A type-load failure lists the message of each loader exception, one per
                    // line; any other exception shows its own message.
                    MessageBox.Show("The modules (" + appInfo.Modules + ") could not be loaded:\n" + (rtl != null ? string.Join("\n", rtl.LoaderExceptions.Select(l => l.Message)) : ex.Message),
                        appInfo.AppTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            // The modules and their sub-modules (ScriptsModule's SQL Query, JQL Query, ...), which
            // GetModuleByName finds too, are initialised and listed alike.
            modules = appInfo.ModuleList.Concat(appInfo.ModuleList.SelectMany(m => m.SubModules)).ToList();
            foreach (BaseModule module in modules)
            {
                // Each module gets viewer mode and the licence before Init, with the service
                // passed in two roles and the project service; InitModule is set only after Init
                // returns.
                module.IsViewerMode = appInfo.IsViewerMode;
                module.AppLicense = service.AppLicense;
                module.Init(service, service, service.Project);
                module.InitModule = true;
            }

            // Built after module initialisation, since the menu and toolbar read module titles,
            // icons and flags.
            Content = BuildLayout();
            // Subscribed after the layout exists, because ShowProject updates the explorers
            // created there.
            service.Project.ProjectOpened += (s, e) => ShowProject();
            // Done on Loaded so the window is up before the project opens or the selector dialog
            // appears.
            Loaded += (s, e) => OpenStartProject();
            Closing += MainFrame_Closing;
        }

        public PropertyExplorer PropertyExplorer { get; private set; }

        /// <summary>
        /// Adds the exported modules of the module assemblies to the module list, skipping those
        /// already in it.
        /// </summary>
        private void LoadModules()
        {
            foreach (IModule loaded in new ModuleManager().LoadModules(appInfo.Modules))
            {
                var module = loaded as BaseModule;
                // Objects that are not BaseModule are skipped, as are modules whose type and name
                // are both already in the list.
                if (module == null || appInfo.ModuleList.Any(m => m.GetType() == module.GetType() && m.ModuleName == module.ModuleName))
                    continue;
                appInfo.ModuleList.Add(module);
            }
        }

        private UIElement BuildLayout()
        {
            var dock = new DockPanel();
            var menu = BuildMenu();
            DockPanel.SetDock(menu, Dock.Top);
            dock.Children.Add(menu);
            var toolbar = BuildToolBar();
            DockPanel.SetDock(toolbar, Dock.Top);
            dock.Children.Add(toolbar);
            var statusBar = new StatusBar();
            statusBar.Items.Add(status);
            DockPanel.SetDock(statusBar, Dock.Bottom);
            dock.Children.Add(statusBar);

            // Each explorer is optional; its field stays null when hidden, and ShowProject checks
            // for that.
            if (appInfo.ShowProjectExplorer)
            {
                projectExplorer = new ProjectExplorer();
                projectExplorer.InitControl(null, null, null, null, service, null, null);
                explorers.Items.Add(new TabItem { Header = "Project", Content = projectExplorer });
            }
            if (appInfo.ShowDatabaseExplorer)
            {
                databaseExplorer = new DatabaseExplorer { mainWindow = this };
                databaseExplorer.InitControl(null, null, null, null, service, null, null);
                explorers.Items.Add(new TabItem { Header = "Database", Content = databaseExplorer });
            }
            // UnvisibleModules hides modules from this list only; the menu and toolbar do not
            // check it.
            foreach (BaseModule module in modules.Where(m => !appInfo.UnvisibleModules.Contains(m.ModuleName)))
                moduleList.Items.Add(new ListBoxItem { Content = module.Title, Tag = module });
            moduleList.MouseDoubleClick += (s, e) =>
            {
                var item = moduleList.SelectedItem as ListBoxItem;
                if (item != null)
                    service.ExecuteItem(null, (BaseModule)item.Tag, null);
            };
            explorers.Items.Add(new TabItem { Header = "Modules", Content = moduleList });

            var grid = new Grid();
            // Five columns: explorers at 260, a splitter, the document area taking the rest, a
            // splitter, and the property explorer at 240.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(240) });
            AddToGrid(grid, explorers, 0);
            AddToGrid(grid, new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 1);
            AddToGrid(grid, documents, 2);
            AddToGrid(grid, new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 3);
            AddToGrid(grid, PropertyExplorer, 4);
            dock.Children.Add(grid);

            var start = new StartControl(service);
            service.Workbench.AddWorkControl(true, start, "Start", "Start", "Start", null);
            return dock;
        }

        private static void AddToGrid(Grid grid, UIElement element, int column)
        {
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        private static MenuItem Item(string header, Action action)
        {
            var item = new MenuItem { Header = header };
            // The click arguments are dropped, so any parameterless action can serve as a handler.
            item.Click += (s, e) => action();
            return item;
        }

        private static Image Icon16(System.Drawing.Image image)
        {
            // No image gives no icon, so menu items and buttons show text only.
            return image == null ? null : new Image { Source = ImageUtil.CreateImageSource(image), Width = 16, Height = 16 };
        }

        /// <summary>
        /// File and Help, and one menu per RibbonMenuName (or "Modules") with the modules that go
        /// to the menu bar: each opens the module, and lists its commands when it asks to.
        /// </summary>
        private Menu BuildMenu()
        {
            var menu = new Menu();
            var file = new MenuItem { Header = "_File" };
            // Viewer mode offers no New Project.
            if (!appInfo.IsViewerMode)
                file.Items.Add(Item("_New Project...", () => service.Project.NewProject()));
            file.Items.Add(Item("_Open Project...", OpenProjectDialog));
            file.Items.Add(Item("_Save Project", () => service.Project.SaveProject()));
            file.Items.Add(Item("Save Project _As...", () => service.Project.SaveAsProject()));
            file.Items.Add(new Separator());
            file.Items.Add(Item("Se_ttings...", ShowSettings));
            file.Items.Add(new Separator());
            file.Items.Add(Item("E_xit", Close));
            menu.Items.Add(file);

            if (appInfo.AddModulesToMenuBar)
            {
                // One top-level menu per RibbonMenuName, with "Modules" for modules that have
                // none; LINQ GroupBy yields the menus in the order their first module appears.
                foreach (var group in modules.Where(m => m.AddToMenuBar).GroupBy(m => string.IsNullOrEmpty(m.RibbonMenuName) ? "Modules" : m.RibbonMenuName))
                {
                    var top = new MenuItem { Header = group.Key };
                    foreach (BaseModule module in group)
                    {
                        // A separator is added only when the menu already has entries, so no menu
                        // starts with one.
                        if (module.BeginGroup && top.Items.Count > 0)
                            top.Items.Add(new Separator());
                        // The lambdas capture each foreach variable separately, so every entry
                        // runs its own module and command.
                        var moduleItem = Item(module.Title, () => service.ExecuteItem(null, module, null));
                        moduleItem.Icon = Icon16(module.SmallIcon);
                        // A module with commands that asks to list them becomes a submenu under
                        // its title holding "Open" and its commands; otherwise the module is a
                        // single entry.
                        if (module.AddCommandsToMenuBar && module.Commands.Count > 0)
                        {
                            var entry = new MenuItem { Header = module.Title, Icon = Icon16(module.SmallIcon) };
                            moduleItem.Header = "Open";
                            entry.Items.Add(moduleItem);
                            // Only Default and APP_CMD_MODEL commands are listed.
                            foreach (BaseAppCommand cmd in module.Commands.Where(c => c.CommandType == AppCommnadType.Default || c.CommandType == AppCommnadType.APP_CMD_MODEL))
                            {
                                // A command that only holds sub-commands (New) is a sub-menu of them
                                // and never runs itself, as in ModuleExplorer.
                                var cmdItem = cmd.SubCommands.Count > 0 ? new MenuItem { Header = cmd.Title } : Item(cmd.Title, () => service.ExecuteItem(null, module, cmd));
                                cmdItem.Icon = Icon16(cmd.SmallIcon);
                                foreach (BaseAppCommand sub in cmd.SubCommands)
                                    cmdItem.Items.Add(Item(sub.Title, () => service.ExecuteItem(null, module, sub)));
                                entry.Items.Add(cmdItem);
                            }
                            top.Items.Add(entry);
                        }
                        else
                        {
                            top.Items.Add(moduleItem);
                        }
                    }
                    menu.Items.Add(top);
                }
            }

            if (appInfo.EnableSlider)
            {
                var slides = new MenuItem { Header = "S_lides" };
                slides.Items.Add(Item("Slide _Show...", ShowSlides));
                slides.Items.Add(Item("_Presentation", ShowPresentation));
                menu.Items.Add(slides);
            }

            var help = new MenuItem { Header = "_Help" };
            if (appInfo.ShowHelpButton && !string.IsNullOrEmpty(appInfo.HelpFile))
                help.Items.Add(Item("User _Manual", () => Start(Path.Combine(MainAppManager.StartupPath, appInfo.HelpFile))));
            help.Items.Add(Item("_Licence...", ShowLicense));
            // Activation and evaluation-licence entries show only when enabled and the program is
            // not freeware.
            if (appInfo.ShowFreemimButton && !appInfo.IsFreeware)
            {
                help.Items.Add(Item("_Activate...", service.ActivateSoftware));
                help.Items.Add(Item("Request an _Evaluation Licence...", () => new TrialKeyWpf(service, appInfo.AppName, appInfo.LicenseExtension) { Owner = this }.ShowDialog()));
            }
            help.Items.Add(Item("Check for _Updates...", CheckForUpdates));
            help.Items.Add(Item("_About", ShowAbout));
            menu.Items.Add(help);
            return menu;
        }

        /// <summary>
        /// One button per module that goes to the toolbar, grouped as the modules ask.
        /// </summary>
        private ToolBar BuildToolBar()
        {
            var toolbar = new ToolBar();
            foreach (BaseModule module in modules.Where(m => m.AddToToolBar))
            {
                if (module.BeginGroup && toolbar.Items.Count > 0)
                    toolbar.Items.Add(new Separator());
                // An empty Tooltip falls back to the module's title.
                var button = new Button { ToolTip = module.Tooltip.Length > 0 ? module.Tooltip : module.Title };
                var image = Icon16(module.SmallIcon);
                // Icon only when the module asks for it and has an icon; otherwise the short title
                // is shown.
                button.Content = image != null && module.ShowOnlyIcon ? (object)image : module.TitleShort;
                button.Click += (s, e) => service.ExecuteItem(null, module, null);
                toolbar.Items.Add(button);
            }
            return toolbar;
        }

        private void Start(string path)
        {
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex)
            {
                service.ShowErrorDialog(ex);
            }
        }

        private void ShowLicense()
        {
            // Demo builds that show the freemium entries get the trial dialog with days left;
            // otherwise only the licence text is shown.
            if (appInfo.ShowFreemimButton && service.IsDemoVersion && !appInfo.IsFreeware)
            {
                var info = new TrialInfoWpf(appInfo, service, true) { Owner = this };
                info.SetInfo(appInfo.InfoLogo, appInfo.AppName, appInfo.LicenseExtension, NLicenseManager.LicenseInfo, NLicenseManager.DaysLeft);
                info.ShowDialog();
            }
            else
            {
                service.ShowInfoDialog(NLicenseManager.LicenseInfo);
            }
        }

        private void ShowSettings()
        {
            var settings = new SettingsWindow { Owner = this };
            settings.Init(appInfo, cm.AppSettings, service, service);
            settings.ShowDialog();
        }

        private void CheckForUpdates()
        {
            using (var form = new UpdateCheckForm(appInfo.AppName, appInfo.UpdateUrl, new Version(appInfo.Version)))
                form.ShowDialog();
        }

        /// <summary>
        /// Once SlideSettingsWpf asks to start, the open documents as slides that turn every
        /// SlideInterval of the project.
        /// </summary>
        private void ShowSlides()
        {
            var settings = new SlideSettingsWpf { Owner = this };
            settings.Init(cm.AppSettings);
            // Nothing happens unless the dialog is accepted and asks to start sliding.
            if (settings.ShowDialog() != true || !settings.StartSliding)
                return;
            var slider = new SliderWindow { Owner = this };
            // The project's SlideInterval is taken as milliseconds.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(service.Project.Project.SlideInterval) };
            timer.Tick += (s, e) =>
            {
                // Advances one slide and wraps: with 3 slides at index 2, (2 + 1) % 3 = 0 returns
                // to the first; an empty slider is skipped, so there is no modulo by zero.
                if (slider.BarItems.Count > 0)
                    slider.BringIntoView(null, (slider.FlipView1st.SelectedIndex + 1) % slider.BarItems.Count);
            };
            // Stops the timer once the window closes, so ticks don't reach a closed window.
            slider.Closed += (s, e) => timer.Stop();
            // Documents are opened in the slider before the timer starts turning them.
            Present(slider, slider);
            timer.Start();
        }

        /// <summary>
        /// The open documents in a PresentationWindow, whose list opens them again.
        /// </summary>
        private void ShowPresentation()
        {
            var presentation = new PresentationWindow(service) { Owner = this };
            // The list shows the same items Present opened.
            presentation.lvItems.ItemsSource = Present(presentation, presentation);
        }

        /// <summary>
        /// Shows the window full screen as the workbench's document bar, in presentation mode, and
        /// opens the items of the open documents in it; closing it gives the bar back.
        /// </summary>
        private List<ProjectItem> Present(Window window, IControlBar bar)
        {
            // The items are collected from the normal document bar before it is swapped out;
            // documents without a project item are left out.
            var items = documents.BarItems.OfType<IDockContainerItem>().Select(d => d.ProjectItem).Where(p => p != null).ToList();
            service.Workbench.mainBar = bar;
            service.AppManager.PresentationMode = true;
            // Closing the window puts the normal bar back and ends presentation mode.
            window.Closed += (s, e) =>
            {
                service.Workbench.mainBar = documents;
                service.AppManager.PresentationMode = false;
            };
            window.WindowState = WindowState.Maximized;
            window.Show();
            // Each item is executed again after the window shows, while the window is the
            // workbench's bar.
            foreach (var item in items)
                service.ExecuteItem(item, null);
            return items;
        }

        private void ShowAbout()
        {
            var about = new AboutDialogWpf { Owner = this };
            about.SetTitle(appInfo.AppTitle);
            about.SetProductName(appInfo.AppName);
            about.SetVersion(appInfo.Version);
            about.Copyright(appInfo.Copyright);
            about.SetLicenseInfo(NLicenseManager.LicenseInfo);
            about.ShowDialog();
        }

        /// <summary>
        /// The project given on the command line, else the last one used; without either the
        /// project selector asks.
        /// </summary>
        private void OpenStartProject()
        {
            // The splash screen closes before any dialog can appear.
            AppStart.CloseSplashScreen();
            // The command-line project takes precedence over the last used one; a missing file
            // leads to the selector.
            string file = !string.IsNullOrEmpty(appInfo.ProjectFile) ? appInfo.ProjectFile : cm.AppSettings.LastUsedFile;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                OpenProject(file);
            else
                OpenProjectDialog();
        }

        private void OpenProjectDialog()
        {
            var recent = cm.AppSettings.ProjectSettings.RecentFiles;
            // A cancelled selector, or one that yields no path, leaves the current project as it
            // is.
            if (!ProjectSelectorWindow.Show(this, service, cm, service.Project, service, service, null, appInfo, recent, cm.AppSettings.LastUsedFile, false))
                return;
            string file = ProjectSelectorWindow.ProjectFilePath;
            if (string.IsNullOrEmpty(file))
                return;
            // An existing path is opened; a path that doesn't exist yet becomes a new project with
            // an empty password.
            if (File.Exists(file))
                OpenProject(file);
            else
                TryRun(() => service.Project.NewProject(file, string.Empty));
        }

        private void OpenProject(string file)
        {
            // An error while opening is shown in a dialog and the window stays as it was.
            TryRun(() => service.Project.OpenProject(file, string.Empty));
        }

        private void TryRun(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                service.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Runs on ProjectOpened, after the service has switched to the new archive.
        /// </summary>
        private void ShowProject()
        {
            var project = service.Project.Project;
            string file = service.Project.ProjectFile;
            Title = appInfo.AppTitle + " - " + Path.GetFileName(file);
            status.Text = NLicenseManager.LicenseInfo;
            // Records the file for the next start and for the recent list in the selector.
            cm.AppSettings.LastUsedFile = file;
            cm.AppSettings.ProjectSettings.NoteRecentFiles(file);
            if (projectExplorer != null)
                projectExplorer.InitProject(project, appInfo);
            if (databaseExplorer != null)
                databaseExplorer.InitProject(project, appInfo);
        }

        private void MainFrame_Closing(object sender, CancelEventArgs e)
        {
            // If an editor declines to close, the window stays open.
            if (!service.Workbench.SaveAndCloseEditors(false))
            {
                e.Cancel = true;
                return;
            }
            // Asks only for a dirty project that has a file; Cancel keeps the window open, No
            // closes without saving, and a failed save is shown but the window still closes.
            if (service.Project.Project.IsDirty && !string.IsNullOrEmpty(service.Project.ProjectFile))
            {
                var answer = MessageBox.Show(this, "Save the changes of the project?", appInfo.AppTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (answer == MessageBoxResult.Cancel)
                    e.Cancel = true;
                else if (answer == MessageBoxResult.Yes)
                    TryRun(service.Project.SaveProject);
            }
        }
    }
}
