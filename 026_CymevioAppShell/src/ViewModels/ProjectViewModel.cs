/*
 * Builds the root node of a project tree from a project definition, with one folder per module and
 * the project's items beneath. InitProject clears the folders, subscribes to the project's item
 * added and removed events, and adds each existing item; the events then keep the tree in step.
 * Items find their folder through GetItem, which either reuses a folder with the same module name
 * or creates one from the module ApplicationContainer finds. Items whose module cannot be found
 * are left out, and an expired license limits how many items per folder stay enabled.
 */
using Cymevio.Business.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Logic;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Utility;
using Cymevio.Common.Utility.Wpf;
using Cymevio.Database.Objects;
using Cymevio.Framework.Services;
using Cymevio.App.Shell.Properties;
using Cymevio.App.LicenseManager.Logic;

namespace Cymevio.App.Shell.ViewModels
{
    public class ProjectViewModel : ViewModel
    {
        public ProjectViewModel(IMainService mainService, NProjectDefinition project)
        {
            this.mainService = mainService;
            // The folder icon is loaded before InitProject because GetItem gives it to each folder
            // it creates.
            source = Cymevio.Common.Utility.ImageUtil.CreateImageSource(Cymevio.Common.ImageLib.Folder16);
            Project = project;
            InitProject(project);
        }
        ImageSource source;
        IMainService mainService;
        NProjectDefinition _Project;
        BaseModule module;
        ObservableCollection<ProjectFolderViewModel> _items = new ObservableCollection<ProjectFolderViewModel>();
        string moduleName = string.Empty;
        
        public void InitProject(NProjectDefinition project)
        {
            this.Project = project;
            this.Name = project.ProjectName;
            // The root shows the project icon, while the source field keeps the folder icon for
            // folders.
            Source = Cymevio.Common.Utility.ImageUtil.CreateImageSource(Cymevio.App.Shell.Properties.Resources.Project16);
            this.Items.Clear();

            project.Items.OnItemAdded += this.Items_OnItemAdded;
            project.Items.OnItemRemoved += this.Items_OnItemRemoved;

            foreach (ProjectItem item in project.Items)
            {
                AddItem(item);
            }
        }

        void AddItem(ProjectItem item)
        {
            ProjectFolderViewModel modelItem = GetItem(item);

            if (modelItem == null || modelItem.Module == null)
                return;

            System.Windows.Media.ImageSource image = ImageUtil.CreateImageSource(item.Image);
            var projItem = new ProjectItemViewModel(this.mainService, modelItem, item, image);
            projItem.Name = item.Name;
            projItem.Tag = item;

            // Count is taken before the new item is added, so the first five items of a folder are
            // always enabled. From the sixth on, items are disabled only while the license status
            // is Expired. Example: a folder that holds 5 items under an expired license adds the
            // sixth as disabled.
            bool isEnabled = (modelItem.Items.Count <= 4 ||
                              NLicenseManager.NLicenseStatus != NLicenseStatus.Expired);
            projItem.IsEnabled = isEnabled;

            modelItem.Items.Add(projItem);
            // Renames the folder to the item's module name plus its item count, for example
            // "Scripts 3" after the third item.
            modelItem.Name = item.ModuleName + " " + modelItem.Items.Count;
        }

        /// <summary>
        /// Finds the matching view model by reference through its Tag. When no folder exists yet
        /// for the module, GetItem creates an empty one first.
        /// </summary>
        void RemoveItem(ProjectItem item)
        {
            ProjectFolderViewModel modelItem = GetItem(item);

            if (modelItem == null || modelItem.Module == null)
                return;

            ProjectItemViewModel removeItem = null;
            foreach (ProjectItemViewModel node in modelItem.Items)
            {
                if (node.Tag == item)
                { 
                    removeItem = node;
                    break;
                }
            }

            if(removeItem != null)
                modelItem.Items.Remove(removeItem);
        }

        void Items_OnItemRemoved(object sender, BaseCollectionEventArgs<Database.Objects.DbObject> cea)
        {
            ProjectItem item = cea.Item as ProjectItem;
            RemoveItem(item);
        }
        void Items_OnItemAdded(object sender, BaseCollectionEventArgs<Database.Objects.DbObject> cea)
        {
            ProjectItem item = cea.Item as ProjectItem;
            AddItem(item);
        }
        /// <summary>
        /// Existing folders are matched by module name, ignoring case. Before returning, an item
        /// with no image gets the module's item icon. A null result means no module of that name
        /// was found.
        /// </summary>
        ProjectFolderViewModel GetItem(ProjectItem pitem)
        {
            BaseModule module = null;
            foreach (ProjectFolderViewModel node in this.Items)
            {
                if (node.ModuleName != null && node.ModuleName.Equals(pitem.ModuleName, StringComparison.OrdinalIgnoreCase))
                {
                    module = node.Tag as BaseModule;
                    if (null != module && null == pitem.Image)
                        pitem.Image = module.ItemIcon;

                    return node;
                }
            }

            module = ApplicationContainer.Instance.GetModuleByName(pitem.ModuleName);            
            if (module == null)
                return null;

            if (null != module && null == pitem.Image)
                pitem.Image = module.ItemIcon;

            ProjectFolderViewModel node1 = new ProjectFolderViewModel(mainService, module);
            node1.Name = module.Name;
            node1.Title = module.Title;
            node1.Module = module;
            node1.ModuleName = pitem.ModuleName;
            
            if (module != null)
            {
                node1.Source = source;
            }

            // The Tag holds the module so that later lookups for the same name can read it back.
            node1.Tag = module;
            this.Items.Add(node1);
            return node1;
        }

        public NProjectDefinition Project
        {
            get { return _Project; }
            set
            {
                _Project = value;
                OnPropertyChanged("Project");
            }
        }
        public ObservableCollection<ProjectFolderViewModel> Items
        {
            get { return _items; }
        }
        public BaseModule Module
        {
            get { return module; }
            set { module = value; }
        }
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }
    }
}
