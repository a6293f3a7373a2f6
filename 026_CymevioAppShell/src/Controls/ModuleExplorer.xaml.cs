/*
 * Shows one module's items in a list view that can be filtered and sorted, with a command toolbar,
 * a context menu and a property grid with an optional preview image. InitControl clones the module
 * it is given and subscribes to the project service's item list. It then builds the buttons and
 * menu entries from the clone's commands and binds the view to the clone; DisposeControl detaches
 * the same handlers. Later actions all start from the list selection. Executing either opens a
 * folder, by extending CurrentFolder and reloading, or passes the command on. File actions create
 * ProjectItem objects and register them with both the project service and the module list.
 */
using Microsoft.Win32;
using Cymevio.App.Shell.Dialogs;
using Cymevio.App.Shell.Logic;
using Cymevio.App.Shell.Properties;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic.Win;
using Cymevio.Common.Framework;
using Cymevio.Common.Gui;
using Cymevio.Common.Utility;
using Cymevio.Common.Util;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.IO.Compression;
using System.ComponentModel.Design;
using Cymevio.Shared.Wpf.Controls;
using ImageButton = Cymevio.Shared.Wpf.Controls.ImageButton;
using DropDownButton = MahApps.Metro.Controls.DropDownButton;
using Cymevio.Common.Util;

namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// Interaction logic for ModuleExplorer.xaml
    /// </summary>
    public partial class ModuleExplorer : BaseWorkControlWpf
    {
        /// <summary>
        /// The per-control clone of the module passed to InitControl. It is the DataContext of the
        /// view, and it owns the Items, Commands, Filter and folder state that every handler below
        /// works on.
        /// </summary>
        private BaseModule newModule;
        /// <summary>
        /// Runs toolbar and menu commands against the selected items. It is built from the base
        /// services, so InitBaseControl must already have run.
        /// </summary>
        private AppCommandManager cmdManager;
        /// <summary>
        /// Holds the loaded style resources. AddButton reads "ImageButtonStyle" from it, so it must
        /// be loaded before InitCommands.
        /// </summary>
        private ResourceDictionary resourceDictionary;
        /// <summary>
        /// The "lvViewSource" resource of mainGrid. It is assigned at the end of InitControl, and
        /// the filter handlers refresh its View.
        /// </summary>
        private CollectionViewSource collViewSource;
        private IModuleItemProvider _itemProvider = null;
        /// <summary>
        /// The last top-level context menu entry added while commands are being built. Sub-commands
        /// are nested under it, and it is cleared when a top-level command has no menu entry.
        /// </summary>
        private MenuItem cmItem;
        /// <summary>
        /// Relative folder path that starts at the module name and grows by one separator and
        /// folder name each time a folder is opened, for example "Scripts" becomes "Scripts\Lib" on
        /// Windows.
        /// </summary>
        private string CurrentFolder = "";
        /// <summary>
        /// Created here so that InitCommands and AddButton can fill it before InitControl adds its
        /// fixed entries and attaches it to lvItems.
        /// </summary>
        private ContextMenu contextMenu = new ContextMenu();

        public ModuleExplorer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the event handlers that InitControl attached to the shared project item list.
        /// Afterwards that list no longer calls into this control, for example after its view is
        /// gone.
        /// </summary>
        public virtual void DisposeControl()
        {
            if (newModule != null)
            {
                newModule.Items.OnItemAdded -= new ChangedEventHandler<DbObject>(Items_OnItemAdded);
                newModule.Items.OnItemRemoved -= new ChangedEventHandler<DbObject>(Items_OnItemRemoved);
            }
            base.projectService.Items.OnItemAdded -= new ChangedEventHandler<DbObject>(Items_OnItemAdded);
            base.projectService.Items.OnItemRemoved -= new ChangedEventHandler<DbObject>(Items_OnItemRemoved);
            base.projectService.Items.OnRemoveAll -= new ChangedEventHandler<DbObject>(Items_OnRemoveAll);
        }

        /// <summary>
        /// Order matters here. InitBaseControl fills the base services used below. The module is
        /// initialised only once, guarded by its InitModule flag, and then cloned for this control
        /// with the connection and hint. Module commands fill the toolbar and menu before the fixed
        /// entries are appended, and the filter hook is attached last.
        /// </summary>
        public override void InitControl(Cymevio.Business.Framework.BaseModule basemodule, ConnectionData cd, System.Windows.Forms.Form parentForm, IDockContainerItem docItem, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
        {
            base.InitBaseControl(parentForm, cd, docItem, ifsp, null, hint);
            resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("pack://application:,,,/Cymevio.Common.Framework;component/Controls/AppleStyle.xaml", UriKind.RelativeOrAbsolute);
            CurrentFolder = basemodule.ModuleName;

            cmdManager = new AppCommandManager(base.iapp, base.locProvider, ifsp, base.projectService, base.mainService, base.ims);

            // The shared module instance keeps InitModule as true after the first control. Later
            // explorers therefore skip Init and only clone.
            if (!basemodule.InitModule)
                basemodule.Init(base.iapp, ifsp, base.projectService);

            basemodule.InitModule = true;
            newModule = basemodule.Clone(cd, hint as DbObject);
            newModule.AppLicense = base.mainService.AppLicense;
            // Loads the clone's item list for the hint container. The hint is also kept in Tag,
            // and it is passed as the clone argument when the hint is a DbObject.
            newModule.Items = newModule.GetItems(false, hint as DbObjectContainer);
            newModule.Tag = hint;
            _itemProvider = newModule as IModuleItemProvider;
            locProvider = ifsp.GetService<ILocalizationProvider>();

            // Items added to or removed from the project anywhere are routed into AddItem and
            // RemoveItem. AddItem then keeps only the items that belong to this module.
            base.projectService.Items.OnItemAdded += new ChangedEventHandler<DbObject>(Items_OnItemAdded);
            base.projectService.Items.OnItemRemoved += new ChangedEventHandler<DbObject>(Items_OnItemRemoved);
            base.projectService.Items.OnRemoveAll += new ChangedEventHandler<DbObject>(Items_OnRemoveAll);

            List<Control> toolbarItems = new List<Control>(newModule.Commands.Count);
            List<Control> contextMenuItems = new List<Control>(newModule.Commands.Count);

            // Modules that are not item providers, or that use project storage, get the common
            // commands. The same condition later decides whether the file menu and the data source
            // column are shown.
            if (_itemProvider == null || newModule.ProjectStorage)
                newModule.AddCommonCommands();

            toolbar.BeginInit();
            contextMenu.BeginInit();

            // Adds module command buttons to the toolbar and module command entries to
            // contextMenu. These come before the fixed entries added later in this method.
            InitCommands(toolbarItems, contextMenuItems);

            chDataSource.Header = locProvider.Localize("Commands", "DataSource", "Data Source");
            chDesc.Header = locProvider.Localize("Commands", "Description", "Description");
            chName.Header = locProvider.Localize("Commands", "Name", "Name");

            ImageButton btnImageButton = new ImageButton();
            btnImageButton.Image = ImageUtil.CreateImageSource(Common.ImageLib.Refresh16);
            btnImageButton.Click += new RoutedEventHandler(btnRefreshToolStripMenuItem_Click);
            btnImageButton.Content = "Refresh";
            btnImageButton.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            btnImageButton.ToolTip = locProvider.Localize("Commands", "Refresh", "Refresh");
            btnImageButton.Height = 23;
            btnImageButton.ImageHeight = 16;
            btnImageButton.ImageWidth = 16;
            btnImageButton.Margin = new Thickness(5, 0, 2, 0);
            righttoolbar.Children.Add(btnImageButton);

            TextBox tbox = new TextBox();
            tbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tbox.ToolTip = locProvider.Localize("Commands", "Filter", "Filter");
            tbox.Width = 100;
            tbox.Height = 20;
            tbox.Margin = new Thickness(5, 0, 2, 0);
            righttoolbar.Children.Add(tbox);
            // Two-way binding to the Filter property of this control. With the PropertyChanged
            // trigger, every keystroke sets Filter and refreshes the filtered view.
            Binding myBinding = new Binding();
            myBinding.Path = new PropertyPath("Filter");
            myBinding.Source = this;
            myBinding.Mode = BindingMode.Default;
            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            tbox.SetBinding(TextBox.TextProperty, myBinding);

            toolbar.EndInit();

            MenuItem miRefresh = new MenuItem();
            miRefresh.Header = locProvider.Localize("Commands", "Refresh", "Refresh");
            miRefresh.Click += new RoutedEventHandler(btnRefreshToolStripMenuItem_Click);
            miRefresh.Icon = ImageUtil.ConvertToWpfImage(btnImageButton.Image);

            MenuItem miCopyName = new MenuItem();
            miCopyName.Header = locProvider.Localize("Commands", "CopyName", "Copy Name");
            miCopyName.Click += new RoutedEventHandler(copyNameToolStripMenuItem_Click);

            MenuItem miProperties = new MenuItem();
            miProperties.Icon = ImageUtil.ConvertToWpfImage(Common.ImageLib.Properties16);
            miProperties.Header = locProvider.Localize("Commands", "ShowProperties", "Show Properties");
            miProperties.Click += new RoutedEventHandler(showProertiesMenuItem_Click);

            // In viewer mode this whole block is skipped. No data source or file entries are
            // added, and the column widths keep their XAML values.
            if (!basemodule.IsViewerMode)
            {
                if (_itemProvider == null || newModule.ProjectStorage)
                {
                    MenuItem setDSMenuItem = new MenuItem();
                    setDSMenuItem.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.connect16);
                    setDSMenuItem.Header = chDataSource.Header;
                    setDSMenuItem.Click += new RoutedEventHandler(btnUpdateDatasourceItem_Click);

                    ImageButton btnImageButton1 = new ImageButton();
                    btnImageButton1.Image = ImageUtil.CreateImageSource(Cymevio.App.Shell.Properties.Resources.connect16);
                    btnImageButton1.Click += new RoutedEventHandler(btnUpdateDatasourceItem_Click);
                    btnImageButton1.ToolTip = chDataSource.Header;
                    btnImageButton1.Height = 23;
                    btnImageButton1.ImageHeight = 16;
                    btnImageButton1.ImageWidth = 16;
                    btnImageButton1.Margin = new Thickness(5, 0, 2, 0);
                    toolbar.Children.Add(btnImageButton1);

                    MenuItem miCopyCommand = new MenuItem();
                    miCopyCommand.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.CopyHS);
                    miCopyCommand.Header = locProvider.Localize("Commands", "Copy", "Copy");
                    miCopyCommand.Click += new RoutedEventHandler(copyToolStripMenuItem_Click);

                    MenuItem miRenameCommand = new MenuItem();
                    miRenameCommand.Header = locProvider.Localize("Commands", "Rename", "Rename");
                    miRenameCommand.Click += new RoutedEventHandler(renameToolStripMenuItem_Click);

                    MenuItem miAddFile = new MenuItem();
                    miAddFile.Header = locProvider.Localize("Commands", "Add File", "Add File");
                    miAddFile.Click += new RoutedEventHandler(btnAddItem_Click);

                    MenuItem miAddFolder = new MenuItem();
                    miAddFolder.Header = locProvider.Localize("Commands", "Add File", "Add Folder");
                    miAddFolder.Click += new RoutedEventHandler(btnAddFolder_Click);

                    MenuItem miCreateFolder = new MenuItem();
                    miCreateFolder.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.NewFolderHS);
                    miCreateFolder.Header = locProvider.Localize("Commands", "Create Folder", "Create Folder");
                    miCreateFolder.Click += new RoutedEventHandler(btnCreateFolderItem_Click);

                    MenuItem miAddFileAsLink = new MenuItem();
                    miAddFileAsLink.Header = locProvider.Localize("Commands", "Add File as Link", "Add File as Link");
                    miAddFileAsLink.Click += new RoutedEventHandler(btnAddItemAsLinkItem_Click);

                    MenuItem exportMenuItem = new MenuItem();
                    exportMenuItem.Header = locProvider.Localize("Commands", "Export", "Export");
                    exportMenuItem.Click += new RoutedEventHandler(exportItemToolStripMenuItem_Click);

                    MenuItem miEditFile = new MenuItem();
                    miEditFile.Header = "Open with Text editor";
                    miEditFile.Click += new RoutedEventHandler(editItemToolStripMenuItem_Click);
                    contextMenu.Items.Add(new Separator());
                    contextMenu.Items.Add(setDSMenuItem);
                    contextMenu.Items.Add(new Separator());
                    contextMenu.Items.Add(miCopyCommand);
                    contextMenu.Items.Add(miRenameCommand);
                    contextMenu.Items.Add(new Separator());
                    contextMenu.Items.Add(miAddFolder);
                    contextMenu.Items.Add(miAddFile);
                    contextMenu.Items.Add(new Separator());
                    contextMenu.Items.Add(miCreateFolder);
                    contextMenu.Items.Add(miAddFileAsLink);
                    contextMenu.Items.Add(exportMenuItem);
                    contextMenu.Items.Add(new Separator());
                    contextMenu.Items.Add(miEditFile);
                    // File-based modules show a wide data source column and hide the schema
                    // column. Other modules do the reverse in the else branch.
                    chDataSource.Width = 500;
                    chSchema.Width = 0;
                }
                else
                {
                    chDataSource.Width = 0;
                    chSchema.Width = 180;
                    chDesc.Width = 500;
                }
            }
            // These fixed entries come after all module commands and after the file entries, so
            // they always end the menu.
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(miProperties);
            contextMenu.Items.Add(miRefresh);
            contextMenu.Items.Add(miCopyName);

            contextMenu.EndInit();
            lvItems.ContextMenu = contextMenu;
            // XAML bindings in this control resolve against the cloned module, not the module that
            // was passed in.
            base.DataContext = newModule;

            if (lvItems.SelectedItems.Count == 0)
                base.SelectFirstItem(lvItems);

            // Taken from the grid's resources after the view has been bound. OnFilterChanged
            // depends on this field, so it must be set before the Filter property changes.
            collViewSource = mainGrid.Resources["lvViewSource"] as CollectionViewSource;
            collViewSource.Filter += new FilterEventHandler(filterSource);
        }

        #region Properties

        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

        }

        private string filter=string.Empty;
        /// <summary>
        /// Setting Filter always refreshes the view, even when the value is unchanged. That reruns
        /// filterSource for every item.
        /// </summary>
        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
                OnFilterChanged();
            }
        }

        #endregion Properties

        #region filter

        private void OnFilterChanged()
        {
            collViewSource.View.Refresh();
        }

        /// <summary>
        /// A null, empty or whitespace filter accepts every item. Otherwise the item's Name is
        /// tested against the filter text with StringUtil.IsMatch.
        /// </summary>
        private void filterSource(object sender, FilterEventArgs e)
        {
            DbObject item = e.Item as DbObject;
            if (string.IsNullOrWhiteSpace(Filter) || Filter.Length == 0)
            {
                e.Accepted = true;
                return;
            }
            e.Accepted = StringUtil.IsMatch(item.Name, Filter);
        }
        #endregion filter

        /// <summary>
        /// Skips disabled commands. In viewer mode only Export and Help commands are kept. A
        /// command with sub-commands becomes a drop-down button on the toolbar, plus a context
        /// entry created through AddButton without a toolbar button. A plain command becomes an
        /// image button, preceded by a separator when it begins a group.
        /// </summary>
        private void InitCommands(List<Control> toolbarItems, List<Control> contextItems)
        {
            foreach (BaseAppCommand moduleCmd in newModule.Commands)
            {
                if (!moduleCmd.Enabled)
                    continue;

                if (newModule.IsViewerMode && !(moduleCmd.CommandType == AppCommnadType.Export || moduleCmd.CommandType == AppCommnadType.Help))
                    continue;

                if (moduleCmd.SubCommands.Count > 0)
                {
                    DropDownButton dropDownButton = new DropDownButton();
                    toolbar.Children.Add(dropDownButton);
                    dropDownButton.Background = System.Windows.Media.Brushes.Transparent;
                    dropDownButton.BorderBrush = new SolidColorBrush(Colors.Transparent);
                    dropDownButton.BorderThickness = new Thickness(0);
                    dropDownButton.Content = GetLocText(moduleCmd);
                    dropDownButton.ArrowVisibility = System.Windows.Visibility.Collapsed;
                    dropDownButton.Height = 24;
                    dropDownButton.Width = 50;
                    dropDownButton.Padding = new Thickness(-1);
                    dropDownButton.Margin = new Thickness(4, 0, 4, 0);
                    // The parent's own menu entry must be added before its sub-commands. AddButton
                    // stores it in cmItem, which is where the sub-command entries are nested
                    // below.
                    AddButton(contextItems, moduleCmd, false, false);
                    if (moduleCmd.BeginGroup)
                        toolbar.Children.Add(new Separator());

                    List<Control> subItems = new List<Control>(moduleCmd.SubCommands.Count);
                    foreach (BaseAppCommand subCmd in moduleCmd.SubCommands)
                    {
                        // Set ContextMenu Button info
                        subCmd.AddContextMenu = moduleCmd.AddContextMenu;
                        // Fill ContextItems and ToolbarItems
                        AddButton(contextItems, subCmd, true, false);
                        // Only sub-commands that are also shown in the context menu get a group
                        // separator in the drop-down.
                        if (subCmd.AddContextMenu && subCmd.BeginGroup)
                        {
                            dropDownButton.Items.Add(new Separator());
                        }
                        MenuItem dropDownMenuItem = new MenuItem();
                        dropDownMenuItem.Header = GetLocText(subCmd);
                        dropDownMenuItem.Click += new RoutedEventHandler(btnItem_Click);
                        dropDownMenuItem.Height = 24;
                        dropDownMenuItem.Tag = subCmd;
                        dropDownMenuItem.Icon = ImageUtil.ConvertToWpfImage(subCmd.SmallIcon);
                        dropDownMenuItem.Margin = new Thickness(4, 2, 4, 2);
                        dropDownButton.Items.Add(dropDownMenuItem);
                    }
                }
                else
                {
                    ImageButton newBtn = AddButton(contextItems, moduleCmd, false, true);
                    if (newBtn != null)
                    {
                        if (moduleCmd.BeginGroup)
                            toolbar.Children.Add(new Separator());

                        toolbar.Children.Add(newBtn);
                    }
                }
            }
        }

        #region module events
        /// <summary>
        /// A failure while clearing the list is swallowed, so a remove-all from the project never
        /// raises an error dialog here.
        /// </summary>
        private void Items_OnRemoveAll(object sender, BaseCollectionEventArgs<DbObject> cea)
        {
            try
            {
                lvItems.Items.Clear();
            }
            catch (Exception)
            {
            }
        }

        private void Items_OnItemRemoved(object sender, BaseCollectionEventArgs<DbObject> cea)
        {
            RemoveItem(cea.Item);
        }

        private void Items_OnItemAdded(object sender, BaseCollectionEventArgs<DbObject> cea)
        {
            AddItem(cea.Item);
        }

        #endregion module events

        #region Toolbar/ctx Menu Events

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            string helpFile = newModule.HelpFile;
            ShowHelpFile(helpFile);
        }

        /// <summary>
        /// The file is looked up under MainAppManager.UserManualPath. When it is missing, an error
        /// dialog names the full path and nothing is opened. Otherwise the file is started with its
        /// associated program.
        /// </summary>
        public void ShowHelpFile(string helpFile)
        {
            try
            {
                string filePath = MainAppManager.UserManualPath + helpFile;
                if (!File.Exists(filePath))
                {
                    base.ims.ShowErrorDialog("Could not find the help file:" + filePath + " Help file is not installed!");
                    return;
                }
                System.Diagnostics.Process.Start(filePath);
            }
            catch (System.Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Picks the localisation category. A command's own LocalizedCategory wins. OpenItem, Help,
        /// Export and Import use "Commands". Any other command tries "Commands" first and then
        /// falls back to the module name. For example, TitleShort "Run" with no "Commands"
        /// translation returns "Run", which equals the default, so the module name is used as the
        /// category instead.
        /// </summary>
        private string GetLocText(BaseAppCommand cmd)
        {
            if (cmd.LocalizedCategory != string.Empty)
            {
                return locProvider.Localize(cmd.LocalizedCategory, cmd.TitleShort, cmd.TitleShort);
            }

            if (cmd.CommandType == AppCommnadType.OpenItem || cmd.CommandType == AppCommnadType.Help || cmd.CommandType == AppCommnadType.Export || cmd.CommandType == AppCommnadType.Import)
            {
                return locProvider.Localize("Commands", cmd.TitleShort, cmd.TitleShort);
            }

            string locValue = locProvider.Localize("Commands", cmd.TitleShort, cmd.TitleShort);
            // The default value coming back unchanged is taken to mean that "Commands" has no
            // entry for this title.
            if (locValue == cmd.TitleShort)
            {
                return locProvider.Localize(newModule.Name, cmd.TitleShort, cmd.TitleShort);
            }
            return locValue;
        }

        /// <summary>
        /// Returns a toolbar button only when createBtn is set and the command asks for the
        /// toolbar, otherwise null. A button for a command with sub-commands gets no click handler,
        /// because its drop-down items handle clicks. The context menu side is separate: subCmd
        /// entries are nested under cmItem, and top-level entries go straight into contextMenu and
        /// become the new cmItem.
        /// </summary>
        private ImageButton AddButton(List<Control> contextMenuItems, BaseAppCommand cmd, bool subCmd, bool createBtn)
        {
            ImageButton ib = null;
            if (createBtn && cmd.AddToToolBar)
            {
                ImageSource imgSrc = ImageUtil.CreateImageSource(cmd.SmallIcon);
                ib = new ImageButton();
                ib.Content = GetLocText(cmd);
                ib.Tag = cmd;
                ib.ToolTip = ib.Content;
                ib.Height = 24;
                ib.ImageHeight = 16;
                ib.ImageWidth = 16;
                ib.Image = imgSrc;
                ib.IsEnabled = cmd.Enabled;
                ib.Margin = new Thickness(5, 0, 5, 0);
                ib.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                ib.Style = resourceDictionary["ImageButtonStyle"] as Style;
                if (cmd.SubCommands.Count == 0)
                {
                    ib.Click += new RoutedEventHandler(btnItem_Click);
                }
            }
            if (cmd.AddContextMenu)
            {
                if (cmd.BeginGroup)
                {
                    Separator mItem_Sep = new Separator();
                    contextMenu.Items.Add(mItem_Sep);
                }
                ImageSource imgSrc = ImageUtil.CreateImageSource(cmd.SmallIcon);
                MenuItem miCmd = new MenuItem();
                miCmd.Header = GetLocText(cmd);
                miCmd.Tag = cmd;
                miCmd.Icon = ImageUtil.ConvertToWpfImage(imgSrc);
                miCmd.Click += new RoutedEventHandler(btnItem_Click);
                miCmd.IsEnabled = cmd.Enabled;

                // If the parent had no menu entry, cmItem is null and the sub-command gets no
                // context menu entry at all.
                if (subCmd)
                {
                    if (cmItem != null)
                        cmItem.Items.Add(miCmd);
                }
                else
                {
                    contextMenu.Items.Add(miCmd);
                    cmItem = miCmd;
                }
            }
            else if (!subCmd)
            {
                cmItem = null;
            }
            return ib;
        }

        #endregion Toolbar/ctx Menu Events

        public override void SelectFirstItem()
        {
            lvItems.Focus();
        }

        public void PopulateItems()
        {
            // The returned collection is not kept here, unlike InitControl and folder navigation,
            // which assign it to Items.
            newModule.GetItems(true);
        }

        /// <summary>
        /// Removes the object from both the module list and the project list. The Contains checks
        /// make a repeated call for the same object do nothing, which matters because
        /// Items_OnItemRemoved routes project-list removals back into this method.
        /// </summary>
        private void RemoveItem(DbObject dbo)
        {
            if (newModule.Items.Contains(dbo))
                newModule.Items.Remove(dbo);

            if (base.projectService.Items.Contains(dbo))
                base.projectService.Items.Remove(dbo);
        }

        /// <summary>
        /// Project items of other modules are ignored, compared by module name without regard to
        /// case. For example, in module "Scripts" an item with ModuleName "scripts" is added, while
        /// one with "Reports" is not. Objects that are not project items are always accepted, and
        /// duplicates are never added twice.
        /// </summary>
        private void AddItem(DbObject dbo)
        {
            Cymevio.Framework.Data.BaseProjectItem projectItem = dbo as Cymevio.Framework.Data.BaseProjectItem;
            if (projectItem != null && !base.ModuleName.Equals(projectItem.ModuleName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if(!newModule.Items.Contains(dbo))
            {
                newModule.Items.Add(dbo);
            }
        }

        /// <summary>
        /// Returns the Tag of the first selected entry, not the entry itself, and null when nothing
        /// is selected.
        /// </summary>
        private DbObject GetSelectedItem()
        {
            if (lvItems.SelectedItems.Count == 0)
                return null;

            return ((DbObject)lvItems.SelectedItems[0]).Tag as DbObject;
        }

        /// <summary>
        /// Shared click handler for module command buttons, menu entries and drop-down items. The
        /// command comes from the sender's Tag. If the first selected item is a folder, the folder
        /// is opened instead of running the command. Otherwise the first item and the whole
        /// selection go to the command manager.
        /// </summary>
        void btnItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region stuff
                DbObject selectedItem = null;

                if (lvItems.SelectedItems.Count > 0)
                    selectedItem = (DbObject)lvItems.SelectedItems[0];

                // Init list of selected items
                List<object> selItems2Exec = new List<object>();
                foreach (object listItem in lvItems.SelectedItems)
                {
                    selItems2Exec.Add(listItem);
                }

                // Get the command that was called
                BaseAppCommand cmd;
                if (sender is ImageButton)
                    cmd = (sender as ImageButton).Tag as BaseAppCommand;
                else
                    cmd = (sender as MenuItem).Tag as BaseAppCommand;
                #endregion stuff

                ProjectItem pItem = selectedItem as ProjectItem;
                if (pItem != null && pItem.DbObjectType == DbObjectType.Folder)
                {
                    // For example, CurrentFolder "Scripts" and folder "Lib" give "Scripts\Lib" on
                    // Windows. The path is only ever extended here.
                    CurrentFolder += Path.DirectorySeparatorChar + pItem.Name;
                    newModule.GetItems(true, null, CurrentFolder);
                }
                else
                {
                    this.cmdManager.ExecuteItem(selectedItem, selItems2Exec, cmd);
                }
                if(selectedItem!=null)
                    selectedItem.IsSelected = true;
            }
            catch (System.Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
        }

        private void lvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btnExecuteItem_Click(sender, e);
        }

        /// <summary>
        /// Runs on double-click and Enter. The module-wide ExecuteCommand is preferred, falling
        /// back to a command for the item's type. A folder is opened by rebuilding Items for the
        /// new path and appending the project files stored there. Otherwise the command manager or
        /// the main service runs the item.
        /// </summary>
        private void btnExecuteItem_Click(object sender, RoutedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0)
            {
                return;
            }
            BaseAppCommand cmd = newModule.ExecuteCommand;
            DbObject selectedItem = (DbObject)lvItems.SelectedItems[0];
            if (cmd == null && selectedItem != null)
            {
                cmd = newModule.GetExecuteCommand(selectedItem);
            }
            // Init list of selected items
            List<object> selItems2Exec = new List<object>();
            foreach (object listItem in lvItems.SelectedItems)
            {
                selItems2Exec.Add(listItem);
            }

            try
            {
                // Wait cursor for folder loading. The branches that run commands reset it before
                // executing, and the finally block resets it in every case.
                Mouse.OverrideCursor = Cursors.Wait;
                ProjectItem item = selectedItem as ProjectItem;
                if (item != null && item.DbObjectType == DbObjectType.Folder)
                {
                    CurrentFolder += Path.DirectorySeparatorChar + item.Name;
                    Title = CurrentFolder;
                    // Replaces the clone's list with the items of the new folder. The files
                    // returned by the project service for the path are then appended to it.
                    newModule.Items = newModule.GetItems(false, hint as DbObjectContainer, CurrentFolder);
                    if (CurrentFolder.Split('\\').Length != 0)
                    {
                        foreach(DbObject dbo in base.projectService.GetFiles(CurrentFolder))
                        {
                            newModule.Items.Add(dbo);
                        }
                    }
                }
                else if (cmd != null)
                {
                    cmd.ims = base.ims;
                    Mouse.OverrideCursor = null;
                    this.cmdManager.ExecuteItem(selectedItem, selItems2Exec, cmd);
                }
                else
                {
                    Mouse.OverrideCursor = null;
                    // Reached when there is no command. The item is cast to ProjectItem here, so a
                    // non-project item passes null.
                    base.mainService.ExecuteItem(item, newModule, cmd);
                }
                if (selectedItem != null)
                    selectedItem.IsSelected = true;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                base.ims.ShowErrorDialog(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            selectedItem.IsSelected = true;
        }

        /// <summary>
        /// Adds copies of the chosen files, using the module's file filter for the open dialog.
        /// </summary>
        private void btnAddItem_Click(object sender, RoutedEventArgs e)
        {
            AddFiles(newModule.Filter, false);
        }

        private void btnAddFolder_Click(object sender, RoutedEventArgs e)
        {
            // An empty or cancelled folder choice adds nothing.
            var dlgResult = GuiUtil.BrowseFolder(null);
            if (string.IsNullOrEmpty(dlgResult))
                return;

            string name = Path.GetDirectoryName(dlgResult);
            name = Path.GetFileName(dlgResult);
            ProjectItem pItem = new ProjectItem();
            pItem.Name = name;
            pItem.ItemStatus = ProjectItem.Status.New;
            pItem.DirectoryPath = CurrentFolder;
            // For example, CurrentFolder "Scripts" and chosen directory "C:\Data\Lib" give name
            // "Lib" and FilePath "..\Scripts\Lib" on Windows.
            pItem.FilePath = ".." + Path.DirectorySeparatorChar + CurrentFolder + Path.DirectorySeparatorChar + name;
            pItem.ModuleName = newModule.ModuleName;
            pItem.DbObjectType = DbObjectType.Folder;
            pItem.ImageKey = "FolderClosed";
            // The folder item is registered in the project and in this list before the directory
            // itself is passed to AddDirectory.
            base.projectService.AddItem(pItem);
            AddItem(pItem);
            base.projectService.AddDirectory(dlgResult, name, CurrentFolder);
        }

        /// <summary>
        /// Asks for a folder name, proposing "NewFolder", and passes the module's items to the
        /// dialog. The directory is created at CurrentFolder plus the name before the folder item
        /// is registered, so a failure in AddDirectory leaves no item behind.
        /// </summary>
        private void btnCreateFolderItem_Click(object sender, RoutedEventArgs e)
        {
            RefactoringType refoption = RefactoringType.Create;
            using (TemplateCopyDialog copyDialog = new TemplateCopyDialog("NewFolder", newModule.Items, refoption))
            {
                if (copyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string newName = copyDialog.NewFileName;
                    string toPath = CurrentFolder + "\\" + newName;
                    try
                    {
                        ProjectItem item = new ProjectItem();
                        item.Name = newName;
                        item.DirectoryPath = CurrentFolder;
                        item.ModuleName = newModule.ModuleName;
                        item.DbObjectType = DbObjectType.Folder;
                        item.ImageKey = "FolderClosed";
                        base.projectService.AddDirectory(toPath);
                        base.projectService.AddItem(item);
                        AddItem(item);
                    }
                    catch (Exception exc)
                    {
                        base.ims.ShowErrorDialog(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Same as adding files, but the files are referenced by path instead of having their bytes
        /// copied into the project.
        /// </summary>
        private void btnAddItemAsLinkItem_Click(object sender, RoutedEventArgs e)
        {
            AddFiles(newModule.Filter, true);
        }

        public void AddFiles(string filter, bool addAslink)
        {
            string[] files = GuiUtil.OpenFile(null, filter, true);
            AddFiles(files, addAslink);
        }

        /// <summary>
        /// Each file is checked on its own. A name already used by a project item in this module,
        /// compared without regard to case, shows an error and skips only that file. Each file also
        /// has its own try block, so one read or add failure does not stop the rest.
        /// </summary>
        private void AddFiles(string[] files, bool addAslink)
        {
            if (files == null || files.Length == 0)
                return;

            foreach (string f in files)
            {
                string fileName = Path.GetFileName(f);
                bool fileExists = false;
                foreach (DbObject dbo in newModule.Items)
                {
                    ProjectItem pitem = dbo as ProjectItem;
                    if (pitem != null && pitem.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        base.ims.ShowErrorDialog("File '" + fileName + "' already exists.");
                        fileExists = true;
                        break;
                    }
                }

                if (!fileExists)
                {
                    try
                    {
                        ProjectItem projectItem = new ProjectItem();
                        projectItem.ItemStatus = ProjectItem.Status.New;
                        projectItem.Name = fileName;
                        projectItem.ModuleName = newModule.ModuleName;
                        projectItem.DirectoryPath = CurrentFolder;
                        if (!addAslink)
                        {
                            // The whole file is read into memory at once and kept as the item's
                            // data.
                            projectItem.DataAsStream = new MemoryStream(File.ReadAllBytes(f));
                        }
                        else
                        {
                            // Link items keep the original path in both FullPath and FilePath and
                            // carry no data stream.
                            projectItem.FileLink = true;
                            projectItem.FullPath = f;
                            projectItem.FilePath = f;
                        }
                        base.projectService.AddItem(projectItem);
                        AddItem(projectItem);
                    }
                    catch (Exception ex)
                    {
                        base.ims.ShowErrorDialog(ex);
                    }
                }
            }
        }

        private void exportItemToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ExportSelectedItems(this.lvItems);
        }

        /// <summary>
        /// Only the first selected item is opened, because the loop breaks after one pass. Its
        /// loaded data must be a MemoryStream, since any other stream type fails the cast and is
        /// reported through the error dialog. The data is written to a temp path and opened in an
        /// external editor, falling back to Notepad when the first start throws.
        /// </summary>
        private void editItemToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (object item in lvItems.SelectedItems)
                {
                    ProjectItem pitem = item as ProjectItem;
                    base.projectService.LoadItem(pitem);
                    MemoryStream data = (MemoryStream)pitem.DataAsStream;
                    // GetTempFileName creates an empty file, and the appended item name gives a
                    // second, separate path. For example, "tmp1A.tmp" plus item "a.sql" gives
                    // "tmp1A.tmp.a.sql".
                    string tempPath = Path.GetTempFileName() + "." + pitem.Name;
                    File.WriteAllBytes(tempPath, data.ToArray());
                    try
                    {
                        System.Diagnostics.Process.Start("notepad++.exe", tempPath);
                    }
                    catch
                    {
                        System.Diagnostics.Process.Start("Notepad.exe", tempPath);
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Case-insensitive name test against the module's items, with every item cast to
        /// ProjectItem.
        /// </summary>
        private bool ItemExists(ProjectItem item)
        {
            foreach (ProjectItem pitem in newModule.Items)
            {
                if (pitem.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #region ShowProperties
        /// <summary>
        /// Shows the preview pane with the given image next to the property grid.
        /// </summary>
        public void ShowProperties(System.Drawing.Image previewImg, object obj)
        {
            this.previewImg.Visibility = Visibility.Visible;
            this.previewImg.Source = ImageUtil.CreateImageSource(previewImg);
            _propertyGrid.SelectedObject = obj;
        }

        /// <summary>
        /// Hides the preview image and collapses its row to zero height, so the property grid takes
        /// the space.
        /// </summary>
        public void ShowProperties(object obj)
        {
            previewImg.Visibility = Visibility.Collapsed;
            previewRow.Height = new GridLength(0);
            _propertyGrid.SelectedObject = obj;
        }
        #endregion ShowProperties

        /// <summary>
        /// Only the first selected item is shown. In preview mode a project item's preview is
        /// loaded from the project service on first use and cached in PreviewImage, so later
        /// selections reuse it. Otherwise the grid shows Properties, then PropertiesData, then the
        /// item itself, whichever is first non-null.
        /// </summary>
        private void lvItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0) return;
            DbObject item = (DbObject)lvItems.SelectedItems[0];
            try
            {
                if (newModule.ViewPreview)
                {
                    ProjectItem pItem = item as ProjectItem;
                    if (pItem != null)
                    {
                        Stream previewStream = base.projectService.TryToGetFile(pItem.ModuleName, pItem.PreviewName);
                        if (pItem.PreviewImage == null && previewStream != null && previewStream.Length>0)
                        {
                            pItem.PreviewImage = System.Drawing.Image.FromStream(previewStream);
                        }
                        ShowProperties(pItem.PreviewImage, pItem);
                    }
                }
                else if (item.Properties != null)
                {
                    ShowProperties(item.Properties);
                }
                else if (item.PropertiesData != null)
                {
                    ShowProperties(item.PropertiesData);
                }
                else
                {
                    ShowProperties(item);
                }
            }
            catch (Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Asks once for confirmation, then handles the selected items one by one. Project items
        /// are removed from the project and module lists, and the stored file is deleted only when
        /// no entry of the same name is left in the list. Other objects are dropped through Drop.
        /// Each handled item is then deselected.
        /// </summary>
        private void btnDropItem_Click(object sender, RoutedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0)
                return;

            string sMsg = locProvider.Localize("Messages", "DeleteSelectedItems", "Do you really want to delete selected items?");
            if (base.ims.ShowQuestionDialog(sMsg) == NMessageBoxResult.No)
                return;

            lvItems.BeginInit();
            try
            {
                List<DbObject> itemList = new List<DbObject>();
                // The selection is copied into a list first, because removing items changes
                // SelectedItems while the loop runs.
                foreach (DbObject lvObj in lvItems.SelectedItems.Cast<DbObject>().ToList())
                {
                    ProjectItem item = lvObj as ProjectItem;
                    if (item != null)
                    {
                        projectService.Items.RemoveItem(lvObj);
                        newModule.Items.RemoveItem(lvObj);
                        bool itemFoundFlag = false;
                        foreach (ProjectItem moduleItem in lvItems.Items)
                        {
                            if (moduleItem.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                itemFoundFlag = true;
                                break;
                            }
                        }

                        if (itemFoundFlag == false)
                        {
                            base.projectService.DeleteFile(item.ModuleName, item.Name);
                        }
                    }
                    else if (lvObj != null)
                    {
                        lvObj.Drop();
                    }
                    itemList.Add(lvObj);
                }
                foreach(DbObject delObj in itemList)
                {
                    lvItems.SelectedItems.Remove(delObj);
                }
            }
            catch (Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
            finally
            {
                lvItems.EndInit();
            }
        }

        /// <summary>
        /// Collects the selected items and the choices of data source, then lets a modal dialog
        /// assign them. Modules that use connections are offered one entry per project connection,
        /// labelled "Connection". Other modules get the main service's data source objects.
        /// </summary>
        private void btnUpdateDatasourceItem_Click(object sender, RoutedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0)
                return;

            List<ProjectItem> selItems = new List<ProjectItem>();
            foreach (object lvObj in lvItems.SelectedItems)
            {
                ProjectItem item = lvObj as ProjectItem;
                selItems.Add(item);
            }

            List<DbObject> dsObjs = new List<DbObject>();
            if (newModule.DataSourceOption == DataSourceOption.Connection)
            {
                foreach (ConnectionData dso in base.projectService.Project.ConnectionContainer.Connections)
                {
                    dsObjs.Add(new Common.Utility.SourceData(dso.ConnectionName, "Connection"));
                }
            }
            else
            {
                dsObjs = base.mainService.GetDataSourceObjects(null);
            }

            using (SetDataSourceDialog dlg = new SetDataSourceDialog(dsObjs, selItems, base.ims, base.projectService, newModule.ModuleName))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a non-modal properties window for the first selected object, owned by the main
        /// frame. The connection data is null when no DbProvider is set.
        /// </summary>
        private void showProertiesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0)
                return;
            DbObject dbo = lvItems.SelectedItems[0] as DbObject;
            if (dbo == null)
                return;

            PropertiesWindow propDlg = new PropertiesWindow();
            propDlg.Owner = ApplicationContainer.Instance.AppMainFrame;
            ConnectionData cData = base.DbProvider != null ? base.DbProvider.ConnectionData : null;
            propDlg.Init(base.mainService, cData, base.ifsp, dbo);
            propDlg.Show();
        }

        private void copyNameToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (lvItems.SelectedItems.Count == 0)
                return;

            DbObject dbo = lvItems.SelectedItems[0] as DbObject;

            if (dbo == null)
                return;

            base.CopytoClipboard(dbo.Name);
        }

        private void renameToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ItemRefactoring(RefactoringType.Rename);
        }

        private void copyToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ItemRefactoring(RefactoringType.Copy);
        }

        private bool ItemRefactoring(RefactoringType refoption)
        {
            return ItemCopyAndPaste(lvItems, refoption);
        }

        /// <summary>
        /// Resets the Counter of the list converter resource to 1, then asks the module to reload
        /// its items.
        /// </summary>
        private void btnRefreshToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            (this.Resources["projectItemListConverter"] as ProjectItemListConverter).Counter = 1;
            PopulateItems();
        }

        #region Export ..
        /// <summary>
        /// Loads each selected project item and collects its data stream by name. Items that fail
        /// to load are skipped. Dictionary.Add throws if two selected items share a name. The
        /// collected streams are then handed to the export dialog.
        /// </summary>
        public void ExportSelectedItems(System.Windows.Controls.ListView items)
        {
            if (items.SelectedItems.Count == 0)
                return;

            Dictionary<string, MemoryStream> objectStreams = new Dictionary<string, MemoryStream>();
            
            foreach (object listItem in items.SelectedItems)
            {
                ProjectItem pItem = listItem as ProjectItem;
                if (base.projectService.LoadItem(pItem))
                    objectStreams.Add(pItem.Name, (MemoryStream)pItem.DataAsStream);
            }

            FileExportDialog.Show(null, base.DbProvider, base.ims, objectStreams);
        }

        #endregion Export ..

        #region Copy/paste item
        /// <summary>
        /// Copy/rename items
        /// </summary>
        public bool ItemCopyAndPaste(System.Windows.Controls.ListView lvItems, RefactoringType refoption)
        {
            // Only the first selected item is used, and it must load first. The return value is
            // true only when the dialog was confirmed. It is false on an empty selection, a failed
            // load, a cancelled dialog or an exception.
            if (lvItems.SelectedItems.Count == 0)
                return false;

            try
            {
                ProjectItem item = lvItems.SelectedItems[0] as ProjectItem;
                if(!base.projectService.LoadItem(item))
                    return false;

                bool btnOkClicked = false;
                string resultString = string.Empty;
                using (TemplateCopyDialog copyDialog = new TemplateCopyDialog(item.Name, newModule.Items, refoption))
                {
                    if (copyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        btnOkClicked = true;
                        resultString = copyDialog.NewFileName;
                    }
                }

                // Rename first deletes any stored file with the new name in the item's directory,
                // then adds a new item that shares the old data stream. After that it deletes the
                // old file and preview and removes the old item from both lists.
                if (item != null && btnOkClicked && refoption == RefactoringType.Rename)
                {
                    base.projectService.DeleteFile(item.DirectoryPath, resultString, null);
                    ProjectItem p = new ProjectItem();
                    p.ItemStatus = ProjectItem.Status.New;
                    p.ModuleName = item.ModuleName;
                    p.Name = resultString;
                    p.FilePath = "";
                    p.DirectoryPath = item.DirectoryPath;
                    p.DataSource = item.DataSource;
                    p.DataAsStream = item.DataAsStream;
                    base.projectService.AddItem(p);
                    AddItem(p);
                    base.projectService.DeleteFile(item.DirectoryPath, item.Name, item.PreviewName);
                    RemoveItem(item);
                }
                else if (item != null && btnOkClicked && refoption == RefactoringType.Copy)
                {
                    ProjectItem p = new ProjectItem();
                    p.ItemStatus = ProjectItem.Status.New;
                    p.ModuleName = item.ModuleName;
                    p.Name = resultString;
                    p.FilePath = "";
                    p.DirectoryPath = item.DirectoryPath;
                    p.DataSource = item.DataSource;
                    p.DataAsStream = item.DataAsStream;
                    base.projectService.AddItem(p);
                    AddItem(p);
                }
                return btnOkClicked;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }

        #endregion Copy/paste item

        /// <summary>
        /// Enter runs the same path as a double-click, F5 reloads the module's items, and Delete
        /// goes through the confirmation and removal path with null event arguments.
        /// </summary>
        private void lvItems_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return))
            {
                this.btnExecuteItem_Click(sender, e);
            }
            else if (e.Key == Key.F5)
            {
                this.PopulateItems();
            }
            else if (e.Key == Key.Delete)
            {
                this.btnDropItem_Click(sender,null);
            }
        }

        /// <summary>
        /// Last clicked header and sort direction, kept so that a second click on the same header
        /// reverses the order.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked = null;
        private ListSortDirection _lastDirection = ListSortDirection.Descending;

        /// <summary>
        /// A new header always starts ascending, and clicking the same header again toggles the
        /// direction. Padding headers are ignored. The header text is used as the name of the
        /// sorted property.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null &&
                headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                if (headerClicked != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastDirection == ListSortDirection.Ascending)
                        direction = ListSortDirection.Descending;
                    else
                        direction = ListSortDirection.Ascending;
                }

                string sortBy = headerClicked.Column.Header as string;
                Sort(sortBy, direction);
                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;
            }
        }

        /// <summary>
        /// Replaces any previous sort with one sort description on the given property. For example,
        /// header "Name" sorts the default view by the Name property. An empty name leaves the
        /// current order unchanged.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            if(sortBy=="")
                return;

            ICollectionView dataView = CollectionViewSource.GetDefaultView(lvItems.ItemsSource);
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }
    }
}
