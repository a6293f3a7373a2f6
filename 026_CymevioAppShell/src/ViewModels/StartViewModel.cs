/*
 * Holds a list of project items and a filtered view of it driven by a text filter. Setting
 * FilterText raises its change notice and updates the filtered collection in place. Reading
 * FilteredItems fills it on demand while it is empty. A double click runs the assigned module with
 * no item through the main service, and the context menu starts empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Core;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Utility;
using Cymevio.Common.Utility.Wpf;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.App.Shell.ViewModels
{
    public class StartViewModel : ViewModel
    {
        BaseModule module;
        public IMainService MainService;
        string filterText = string.Empty;
        ObservableCollection<ProjectItem> items = new ObservableCollection<ProjectItem>();
        ObservableCollection<ProjectItem> filteredItems = new ObservableCollection<ProjectItem>();
        string moduleName = string.Empty;
        public StartViewModel(IMainService mainService)
        {
            MainService = mainService;        
        }
        public string FilterText
        {
            get { return filterText; }
            set
            {
                filterText = value;
                OnPropertyChanged("FilterText");
                FilterItems();
            }
        }

        /// <summary>
        /// Only adds and removes, walking Items in order, so items that return land at the end.
        /// Example: with A, B and C filtered down to B, clearing the filter gives B, A, C. Items
        /// dropped from Items are never taken out.
        /// </summary>
        private void FilterItems()
        {
            foreach (var item in this.Items)
            {
                if (FilterText == string.Empty)
                {
                    if (filteredItems.Contains(item) == false)
                        filteredItems.Add(item);
                }
                else if (FilterText != string.Empty)
                {
                    // IndexOf with a string compares case-sensitively under the current culture,
                    // so "Ord" matches "Orders" but not "orders".
                    if (item.Name.IndexOf(FilterText) != -1)
                    {
                        if (filteredItems.Contains(item) == false)
                            filteredItems.Add(item);
                    }
                    else
                    {
                        if (filteredItems.Contains(item))
                            filteredItems.Remove(item);
                    }
                }
            }
        }
        public ObservableCollection<ProjectItem> Items
        {
            get { return items; }
            // Replacing the list raises no change notice and does not refilter.
            set { items = value; }
        }

        public ObservableCollection<ProjectItem> FilteredItems
        {
            get
            {
                // An empty result, such as from a filter that nothing matches, makes every read
                // run the filter again.
                if (filteredItems.Count == 0)
                    FilterItems();
                return filteredItems;
            }
            set { filteredItems = value; }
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
            // The parameter must be a ProjectFolderViewModel or the cast throws, and Module stays
            // null unless it is assigned.
            ProjectFolderViewModel item = (ProjectFolderViewModel)obj;
            MainService.ExecuteItem(null, Module, null);
        }

        /// <summary>
        /// Nothing in this class adds entries, so the menu stays empty until a caller sets or fills
        /// it.
        /// </summary>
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
