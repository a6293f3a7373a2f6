/*
 * Hosts the project tree of the shell as a WPF work control and forwards its toolbar buttons for
 * new, save and save-as to the project service. InitControl runs the base setup and fetches the
 * project service. InitProject then builds the tree's view model from mainTreeView and the
 * inherited service fields and makes it the DataContext, so it needs those fields set first. A
 * double-click on the tree asks the view model to fill in the children of the selected folder,
 * with a flag stopping re-entry while that runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;

using WinForms = System.Windows.Forms;

using Cymevio.Base;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Controls;
using Cymevio.App.Shell.Controls;

using Cymevio.App.Shell.ViewModels;

namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// Represent the project explorer in which all project items can be managed. Is a WPF-UserControl
    /// </summary>
    [Serializable]
    public partial class ProjectExplorer : BaseWorkControlWpf
    {
        /// <summary>
        /// Created again on each InitProject call, replacing any earlier tree model.
        /// </summary>
        private ProjecteExplorerViewModel projExpViewModel;

        public AppInfo appInfo;
        private bool mouseDoubleClickShield = false;
        /// <summary>
        /// True only while PopulateChildItems runs, so a double-click raised during population is
        /// ignored.
        /// </summary>
        private bool expandShield = false;

        #region Constructors and Destructors
        public ProjectExplorer()
            : base()
        {
            InitializeComponent();	
        }


        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
        {
            InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
            projectService = ifsp.GetService<IProjectService>();
        }

        public void InitProject(NProjectDefinition project, AppInfo appInfo)
        {
            this.appInfo = appInfo;
            // The view model gets the tree control itself along with the services, so it can work
            // on the tree directly.
            projExpViewModel = new ProjecteExplorerViewModel(mainTreeView, locProvider, ifsp, mainService, ims, appInfo);
            projExpViewModel.InitProject(project);
            
            // Bindings in the XAML resolve against this view model only after this assignment.
            this.DataContext = projExpViewModel;
            
        }



        #endregion

        #region EventHandling

        void btnProjectNew_Click(object sender, RoutedEventArgs e)
        {
            projectService.NewProject();
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            projectService.SaveProject();
        }

        void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            projectService.SaveAsProject();
        }
        #endregion

        #region TreeView

        private void mainTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (expandShield)            
                return;
            
            if (mainTreeView.SelectedItem == null)
                return;

            mouseDoubleClickShield = true;
            // Items that are not folder view models cast to null here, and ExpandItems then
            // returns without doing anything.
            ProjectFolderViewModel selectedItem = mainTreeView.SelectedItem as ProjectFolderViewModel;
            // refresh false and createManager true are passed through to PopulateChildItems
            // unchanged.
            ExpandItems(selectedItem, false, true);
            mouseDoubleClickShield = false;
        }
        #endregion

        private void ExpandItems(ProjectFolderViewModel node, bool refresh, bool createManager)
        {
            if (node == null)
                return;
            expandShield = true;
            projExpViewModel.PopulateChildItems(node, refresh, createManager);
            expandShield = false;
            
        }

    }
}
