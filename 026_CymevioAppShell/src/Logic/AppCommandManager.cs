/*
 * Builds WPF context menus for database objects, turns clicks on them into command runs, and finds
 * the module that handles a given object type. Each command menu item carries its command in Tag
 * and shares one click handler, which collects the selected tree nodes and calls ExecuteItem.
 * ExecuteItem gives the command the message and project services, may create or load a project
 * item, opens a workbench control and then calls the command's OnClick. The services, tree view
 * and application info passed to the constructor are shared by all these calls.
 */
using System;
using System.Collections.Generic;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using WPF = System.Windows.Controls;

namespace Cymevio.App.Shell.Logic
{
    public partial class AppCommandManager
    {
        private readonly AppInfo appInfo;
        public IMessageService       ims;
        public IMainService       mainService;
        private readonly WPF.TreeView      mainTreeView;
        public IProjectService    projectService;

        private Common.Framework.Services.IApplicationService            aps;
        private Common.Framework.Services.IFrameworkServiceProvider      ifsp;

        /// <summary>
        /// Under a free licence, ExecuteItem refuses a stored model command once the module already
        /// has exactly this many project items.
        /// </summary>
        public const int NumberOfFreeItems               = 4;

        private ILocalizationProvider locProvider;

        public AppCommandManager(Common.Framework.Services.IApplicationService aps, 
                                 ILocalizationProvider locProvider, 
                                 Common.Framework.Services.IFrameworkServiceProvider ifsp, 
                                 IProjectService ips, 
                                 IMainService imainService, 
                                 IMessageService ims, 
                                 WPF.TreeView mainTreeView, 
                                 AppInfo ai)
        {
            this.aps = aps;
            this.ifsp = ifsp;
            this.ims = ims;
            projectService  = ips;
            mainService     = imainService;
            this.mainTreeView    = mainTreeView;
            appInfo = ai;
            this.locProvider = locProvider;
        }

        /// <summary>
        /// Returns a clone of the first listed module whose DbObjectType matches dbo, or null when
        /// none matches. InitModule makes Init run only on a listed module's first match. The clone
        /// gets the object's connection data (null without a provider) and the parent, and its Data
        /// is set to dbo.
        /// </summary>
        public BaseModule GetModule(DbObject dbo, DbObject parent)
        {
            var cd = dbo.DbProvider?.ConnectionData;
            foreach (var module in appInfo.ModuleList)
            {
                if (module.DbObjectType == dbo.DbObjectType)
                {
                    if (!module.InitModule)
                        module.Init(aps, ifsp, projectService);
                    module.InitModule = true;
                    var m = module.Clone(cd, parent);
                    m.Data = dbo;
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the copy-name and refresh entries; each holds its command in Tag and uses the
        /// same click handler as the module menus.
        /// </summary>
        public WPF.ContextMenu GetCommonContextMenu(ViewModels.Node node, ConnectionData cd, DbObject dbo,BaseModule module, ViewModels.ViewModel vm)
        {
            WPF.ContextMenu menu = new WPF.ContextMenu();

            var cpyNameM = new CopyNameCommand(dbo);
            var mnuItemCpyName = new WPF.MenuItem
            {
                Icon = ImageUtil.ConvertToWpfImage(cpyNameM.SmallIcon),
                Header = cpyNameM.Title,
                Tag = cpyNameM
            };
            mnuItemCpyName.Click += btnItem_Click;
            menu.Items.Add(mnuItemCpyName);                                 // add the menu Item  on the context menu

            var refreshM = new RefreshCommand(node, cd, dbo, vm);
            var mnuItemRegresh = new WPF.MenuItem
            {
                Icon = ImageUtil.ConvertToWpfImage(refreshM.SmallIcon),
                Header = refreshM.Title,
                Tag = refreshM
            };
            mnuItemRegresh.Click += btnItem_Click;
            menu.Items.Add(mnuItemRegresh);                                 // add the menu Item  on the context menu


            return menu;
        }

        /// <summary>
        /// Lists the module's commands flagged AddContextMenu in their order, with a separator
        /// before each one marked BeginGroup. Flagged sub commands become child items of their
        /// command's item. A Show Properties entry goes last. A null module gives an empty menu
        /// without that entry.
        /// </summary>
        public WPF.ContextMenu GetContextMenuFromModule(DbObject dbo, BaseModule module)
        {
            WPF.ContextMenu menu = new WPF.ContextMenu();

            if (module == null)
                return menu;

            var cd = dbo.DbProvider != null ? dbo.DbProvider.ConnectionData : null;

            if (module != null)
            {
                foreach (BaseAppCommand cmd in module.Commands)
                {
                    if (cmd.AddContextMenu)
                    {
                        if (cmd.BeginGroup)
                        {
                            var sparator = new WPF.Separator ();
                            menu.Items.Add(sparator);
                        }

                        var mnuItem = new WPF.MenuItem
                        {
                            Icon = ImageUtil.ConvertToWpfImage(cmd.SmallIcon),
                            Header = cmd.Title,
                            Tag = cmd
                        };
                        mnuItem.Click += btnItem_Click;

                        {
                            foreach (BaseAppCommand cmd1 in cmd.SubCommands)
                            {
                                if (cmd1.AddContextMenu)
                                {
                                    if (cmd1.BeginGroup)
                                    {
                                        var sparator = new WPF.Separator();
                                        menu.Items.Add(sparator);
                                    }

                                    var mnuSubItem = new WPF.MenuItem
                                    {
                                        Header = cmd1.Title,
                                        Tag = cmd1
                                    };
                                    mnuSubItem.Click += btnItem_Click;
                                    mnuItem.Items.Add(mnuSubItem);                                 // add the menu Item  on the context menu
                                }

                            }
                        }

                        menu.Items.Add(mnuItem);                                 // add the menu Item  on the context menu

                    }
                }


                #region add show properties item

                // This item's Tag holds the object rather than a command, so it has its own click
                // handler.
                var mnuPropertiesItem = new WPF.MenuItem
                {
                    Header = locProvider.Localize("Commands","ShowProperties", "Show Properties"),
                    Tag = dbo                   
                };

                mnuPropertiesItem.Click += btnPropertiesItem_Click; 
                menu.Items.Add(mnuPropertiesItem);                                 // add the menu Item  on the context menu

                #endregion
            }

            return menu;
        }

        /// <summary>
        /// Opens a non-modal properties window, owned by the main frame, for the DbObject in the
        /// clicked item's Tag; any other Tag does nothing.
        /// </summary>
        private void btnPropertiesItem_Click(object sender, EventArgs e)
        {
            var dbo = (sender as WPF.MenuItem).Tag as DbObject;

            if (dbo == null)
                return;

            var settingsWindow = new Dialogs.PropertiesWindow
            {
                Owner =  ApplicationContainer.Instance.AppMainFrame
            };

            var cd = dbo.DbProvider != null ? dbo.DbProvider.ConnectionData : null;

            settingsWindow.Init(mainService,
                                cd,
                                ifsp,
                                dbo);
            settingsWindow.Show();
        }

        /// <summary>
        /// The first selected node's Tag becomes the main object, and every selected node's Tag
        /// goes into the list. With no selection, the object is taken from the Tag of the context
        /// menu that holds the clicked item.
        /// </summary>
        private void btnItem_Click(object sender, EventArgs e)
        {
            DbObject dbo = null;

            List<ViewModels.Node> nodes = SelectedNodes();

            if (nodes.Count > 0)
            {
                var node = nodes[0];
                // The Tag is cast, not tested, so a selected node whose Tag is not a DbObject
                // throws here.
                dbo = (DbObject) node.Tag;
            }

            List<object> items = new List<object>();

            foreach (var node in nodes)
                items.Add(node.Tag);


            var mnuItem  = sender as WPF.MenuItem;

            var cmd      = (BaseAppCommand) mnuItem.Tag         ;

            if (dbo == null)
            {
                if (mnuItem != null)
                {
                    // A sub item's Parent is its command item, whose Parent is the ContextMenu; a
                    // top-level item's Parent is the ContextMenu itself.
                    var cm = (mnuItem.Parent as WPF.ContextMenu) ?? (mnuItem.Parent as WPF.MenuItem).Parent as WPF.ContextMenu;

                    dbo = cm.Tag as DbObject;

                }
            }
            ExecuteItem(dbo, items, cmd);
        }

        /// <summary>
        /// Scans only the tree's top-level Items for IsSelected. When none are flagged, it uses
        /// SelectedItem if that is a Node, so the list can hold zero, one or more nodes.
        /// </summary>
        public List<ViewModels.Node> SelectedNodes()
        {
            List<ViewModels.Node> item = new List<ViewModels.Node>();
            foreach (var node in mainTreeView.Items)
            {
                if ((node as ViewModels.Node).IsSelected)
                {
                    item.Add((ViewModels.Node) node);
                }
            }
            if (item.Count == 0)
            {
                ViewModels.Node theNode = mainTreeView.SelectedItem as ViewModels.Node;

                if (theNode != null) 
                    item.Add(theNode);
            }
            return item;
        }

        /// <summary>
        /// Handles a click on a command.
        /// if cmd is MODEL_ITEM first we have to add project Item
        /// then run init data call, load item to main service
        /// then call execute to get the model
        /// if cmd has multiple sub items then it will pick the proper subItem 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="items"></param>
        /// <param name="cmd"></param>
        public void ExecuteItem(DbObject item, List<object> items, BaseAppCommand cmd)
        {
            cmd.ims          = ims;
            cmd.ips          = projectService;
            var projectItem = item as ProjectItem;

            // Class commands skip all project handling: OnClick runs once with the single object
            // and again with the whole selection list.
            if (cmd.CommandType == AppCommnadType.APP_CMD_Class)
            {
                cmd.OnClick(this, item);
                cmd.OnClick(this, items);
                return;
            }

            bool runCmd=true;
            // With three stored items of the module the command proceeds; with four,
            // CheckFreeVersion is called and nothing is created.
            if (cmd.CommandType == AppCommnadType.APP_CMD_MODEL && cmd.StoreInProject &&
                mainService.AppLicense == NLicenseStatus.Free && 
                projectService.GetItems(cmd.ModuleName, cmd.ModuleName).Count == NumberOfFreeItems)
            {
                mainService.CheckFreeVersion();
                runCmd = false;

                return;
            }
            if (!runCmd) return;

            string title = "";
            // Creates a project item titled with DataContent's text, or empty when DataContent is
            // null. A null result stops the command; otherwise the new item replaces the clicked
            // object for the rest of the method.
            if (cmd.CommandType == AppCommnadType.APP_CMD_MODEL && cmd.StoreInProject)
            {
                if (cmd.DataContent != null)
                    title = cmd.DataContent.ToString();
                var supportedProviders = cmd.SupportedProviders == null ? null : cmd.SupportedProviders;
                projectItem            = projectService.AddItem(cmd.ModuleName, cmd.DataType, supportedProviders, title, cmd.DataSourceOption, cmd.FileExtension, cmd.SmallIcon);

                if (projectItem == null) return;

                item = projectItem;
            }

            bool ok = true;

            // Non-model commands that use a project item load it through the project service, and
            // the result sets ok. Otherwise an item without data gets a new instance of a
            // non-string DataType from Activator, which needs a public parameterless constructor.
            if (projectItem != null && cmd.UseProjectItem && cmd.CommandType != AppCommnadType.APP_CMD_MODEL)
            {
                ok = projectService.LoadItem(projectItem, cmd.DataType);
            }
            else if (projectItem != null && projectItem.Data == null && cmd.UseProjectItem && cmd.DataType != null && cmd.DataType != typeof(string))
            {
                projectItem.Data = Activator.CreateInstance(cmd.DataType);
                // FileData receives the title, which stays empty unless the model branch above set
                // it.
                if (cmd.DataType == typeof(Common.Data.FileInfoData))
                {
                    var fd     = projectItem.Data as Common.Data.FileInfoData;
                    fd.FilePath = projectItem.FilePath;
                    fd.Name     = projectItem.Name;
                    fd.FileData = title;
                }
            }

            // Commands without a DataType get string data. It comes from the stored stream,
            // rewound and read as UTF-8, or for a linked file from FullPath. A missing linked file
            // shows an error and leaves Data null.
            if (projectItem != null && projectItem.Data == null && 
                cmd.UseProjectItem && cmd.DataType == null)
            {
                if (projectItem.DataAsStream != null)
                {
                    projectItem.DataAsStream.Position = 0;
                    var reader = new System.IO.StreamReader(projectItem.DataAsStream, System.Text.Encoding.UTF8);
                    projectItem.Data = reader.ReadToEnd();
                }
                else if (projectItem.FileLink)
                {
                    if (System.IO.File.Exists(projectItem.FullPath))
                    {
                        projectItem.Data = System.IO.File.ReadAllText(projectItem.FullPath);
                    }
                    else
                        ims.ShowErrorDialog("Could not find the file:" + projectItem.FullPath);
                }
            }

            if (!ok) return ;


            // The first sub command whose CanExecute accepts the item loads it with its own
            // DataType, gets a workbench control if it names one, and handles the click. The
            // method then returns. If no sub command accepts, nothing runs.
            if (!cmd.SingleCommand && projectItem != null)
            {
                foreach (var subCmd in cmd.SubCommands)
                {
                    if (subCmd.CanExecute(projectItem))
                    {
                        projectService.LoadItem(projectItem, subCmd.DataType);

                        // create a Conroll and set it to item, 
                        if (subCmd.ControlType != null)
                        {
                            // Both slots are assigned with as-casts, so only the one matching the
                            // control's WinForms or WPF base gets it and the other becomes null.
                            var subControl = mainService.AddWorkbenchControl(subCmd.ControlType, projectItem, cmd.SmallIcon, true);
                            projectItem.Control    = subControl as BaseWorkControlWin;
                            projectItem.WpfControl = subControl as BaseWorkControlWpf;
                        }

                        subCmd.OnClick(this, projectItem);
                        return;
                    }
                }
            }

            else
            {
                // Opens a WinForms control when ControlType is or derives from BaseWorkControlWin,
                // a WPF control when it is or derives from BaseWorkControlWpf, and nothing for any
                // other type.
                BaseWorkControlWin         control=null  ;
                BaseWorkControlWpf wpfControl = null;

                if (cmd.ControlType != null)
                {
                    if (cmd.ControlType == typeof(BaseWorkControlWin) || cmd.ControlType.IsSubclassOf(typeof(BaseWorkControlWin)))
                    {
                        control = (BaseWorkControlWin) mainService.AddWorkbenchControl(cmd.ControlType, projectItem, cmd.SmallIcon, true);
                    }
                }

                if (cmd.ControlType != null)
                {
                    if (cmd.ControlType == typeof(BaseWorkControlWpf) || cmd.ControlType.IsSubclassOf(typeof(BaseWorkControlWpf)))
                    {
                       wpfControl = (BaseWorkControlWpf) mainService.AddWorkbenchControl(cmd.ControlType, projectItem, cmd.SmallIcon, true);
                    }
                }

                // Both references are written even when null, so a command without a ControlType
                // clears any controls the project item held.
                if (projectItem != null)
                {
                    projectItem.Control    = control;
                    projectItem.WpfControl = wpfControl;
                }

                if (item == null)
                {
                    item = projectItem;
                }

                // Stops with a message when the command needs a target and there is neither a
                // clicked object nor a project item.
                if (cmd.RequiresItemSelection && item == null)
                {
                    ims.ShowErrorDialog("Please select an item.");
                    return;
                }


                // OnClick with the single object runs first; the whole selection list is passed
                // only when that call returns false.
                if (!cmd.OnClick(this, item))
                {
                    cmd.OnClick(this, items);
                }
            }
        }
    }
}
