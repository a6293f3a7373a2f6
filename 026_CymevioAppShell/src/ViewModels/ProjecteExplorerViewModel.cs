/*
 * Drives a project explorer tree whose roots are ProjectViewModel instances kept in an observable
 * Items collection. The constructor keeps the main and message services, builds an
 * AppCommandManager around the tree view and services, and loads the closed and open folder
 * images. InitProject wraps a project definition in a root that is already expanded and appends it
 * to Items.
 */
#region Using Directives

using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Controls;

using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

using Cymevio.Framework.Services;

#endregion

namespace Cymevio.App.Shell.ViewModels
{
    public class ProjecteExplorerViewModel : ViewModel
    {
        private ObservableCollection<ProjectViewModel> _items = new ObservableCollection<ProjectViewModel>();
        public IMessageService ims;
        public string ModuleName;
        public ProjectItem pitem;
        public ProjectItem ProjectItem;
        public IProjectService projectService;
        public AppCommandManager cmdManager;

        public IMainService mainService;
        public ProjecteExplorerViewModel(TreeView treeView, ILocalizationProvider locProvider, IFrameworkServiceProvider ifsp, IMainService mainService, IMessageService ims, AppInfo appInfo)
        {
            this.mainService = mainService;
            this.ims = ims;

            cmdManager = new AppCommandManager(null, locProvider, ifsp, projectService, mainService, ims, treeView, appInfo);
            folderClosed = ImageLib.Folder16;
            folderOpen = ImageLib.FolderOpenState16;
        }

        public void InitProject(NProjectDefinition project)
        {
            ProjectViewModel newProject = new ProjectViewModel(mainService, project);
            // Expanded before being added, so the root shows open as soon as the tree picks it up.
            newProject.IsExpanded = true;

            Items.Add(newProject);
        }

        public ObservableCollection<ProjectViewModel> Items
        {
            get { return _items; }
        }

        private readonly System.Drawing.Image folderClosed;
        private readonly System.Drawing.Image folderOpen;

        public void PopulateChildItems(ProjectFolderViewModel parentNode, bool refresh, bool createManager)
        {
            // refresh is not read, and nothing happens when createManager is false; the null is
            // cast to ConnectionData to select that overload of AddWorkbenchControl.
            if (createManager == true)
                mainService.AddWorkbenchControl((ConnectionData)null, parentNode.Module);
        }

    }
}
