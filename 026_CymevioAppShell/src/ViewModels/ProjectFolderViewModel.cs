/*
 * Represents one module's folder in the project tree and holds the item view models that
 * ProjectViewModel adds under it. Its context menu is built once, in the constructor, from the
 * module's commands of type Default. Each entry asks the main service to run that command for the
 * module with no item. A double click likewise runs the module without an item.
 */
using Cymevio.Business.Framework;
using System.Collections.ObjectModel;
using Cymevio.Business.Data.Base;
using Cymevio.Framework.Services;
using System.Windows.Input;
using Cymevio.Common.Utility.Wpf;
using Cymevio.Business.Logic;

namespace Cymevio.App.Shell.ViewModels
{
    public class ProjectFolderViewModel : ViewModel
    {
        public ProjectFolderViewModel(IMainService mainService, BaseModule module)
        {
            this.MainService = mainService;
            this.Module = module;

            // A null module leaves the context menu empty.
            if ((module != null))
            {
                foreach (BaseAppCommand cmd in module.Commands)
                {
                    if (cmd.CommandType != AppCommnadType.Default)
                        continue;

                    // The lambda captures the loop variable, which C# treats as a fresh variable
                    // on each iteration, so each entry runs its own command.
                    MenuItemViewModel mi = new MenuItemViewModel(cmd.Title, o =>
                    {
                        mainService.ExecuteItem(null, module, cmd);
                    }, CanExecute);

                    _contextMenuItems.Add(mi);
                }
            }
        }
        ObservableCollection<ProjectItemViewModel> _items = new ObservableCollection<ProjectItemViewModel>();
        public ObservableCollection<ProjectItemViewModel> Items
        {
            get { return _items; }
        }

        BaseModule module;
        public IMainService MainService;
        public BaseModule Module
        {
            get { return module; }
            set { module = value; }
        }
        /// <summary>
        /// ProjectViewModel matches project items to this folder through this name, ignoring case.
        /// </summary>
        string moduleName = string.Empty;
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        RelayCommand _doubleClickCommand;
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
            // The parameter must be a ProjectFolderViewModel or the cast throws, and the run
            // itself uses this folder's Module.
            ProjectFolderViewModel item = (ProjectFolderViewModel)obj;
            MainService.ExecuteItem(null, Module, null);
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
