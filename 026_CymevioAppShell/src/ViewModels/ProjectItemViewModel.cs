/*
 * Represents one project item under a module folder in the project tree. It takes its module from
 * the parent folder. Its context menu lists every command of that module, without the type filter
 * the folder applies, and each entry runs its command for this item. A double click runs the item
 * with no command through the main service.
 */
using Cymevio.Business.Framework;
using System.Collections.ObjectModel;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Common;
using System.Windows.Input;
using Cymevio.Common.Utility.Wpf;
using Cymevio.Framework.Services;
using Cymevio.Business.Logic;

namespace Cymevio.App.Shell.ViewModels
{
    public class ProjectItemViewModel : ViewModel
    {
        public ProjectItem ProjectItem;
        public BaseModule ParentModule;
        public IMainService MainService;
        RelayCommand _doubleClickCommand;
        ProjectFolderViewModel parentModel;

        public ProjectItemViewModel(IMainService mainService, ProjectFolderViewModel parentModel, ProjectItem item, System.Windows.Media.ImageSource source)
        {
            this.ProjectItem = item;
            // The parent folder must not be null, since its Module is read here and below.
            this.ParentModule = parentModel.Module;
            this.MainService = mainService;
            this.Source = source;
            this.parentModel = parentModel;

            var module = parentModel.Module;

            #region Context menu
            if ((module != null))
            {
                foreach (BaseAppCommand cmd in module.Commands)
                {
                    BaseAppCommand cmd1 = cmd;

                    // The title comes from the copy cmd1 while the lambda uses cmd. Both name the
                    // same command because each iteration has its own loop variable.
                    MenuItemViewModel mi = new MenuItemViewModel(cmd1.Title, o =>
                    {
                        mainService.ExecuteItem(item, module, cmd);
                    }, CanExecute);

                    _contextMenuItems.Add(mi);
                }
            }
            #endregion
        }

        public ICommand DoubleClickCommand
        {
            get
            {
                if (_doubleClickCommand == null)
                {
                    _doubleClickCommand = new RelayCommand(OnDoubleClick);
                }

                return _doubleClickCommand;
            }
        }

        private void OnDoubleClick(object obj)
        {
            // The item and module come from the node passed as the command parameter, not from
            // this instance, and the cast throws for any other type.
            ProjectItemViewModel Node = (ProjectItemViewModel)obj;
            MainService.ExecuteItem(Node.ProjectItem, Node.ParentModule, null);
        }

        ObservableCollection<MenuItemViewModel> _contextMenuItems = new ObservableCollection<MenuItemViewModel>();
        public ObservableCollection<MenuItemViewModel> ContextMenuItems
        {
            get
            {
                return _contextMenuItems;
            }
            set
            {
                _contextMenuItems = value;
                OnPropertyChanged("ContextMenuItems");
            }
        }


        private bool CanExecute(object obj)
        {
            return true;
        }
    }
}
