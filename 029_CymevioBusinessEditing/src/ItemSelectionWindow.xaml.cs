/*
 * Lets the user pick one project item from a list loaded through IProjectService.GetItems; after
 * ShowDialog returns true the caller reads SelectedItem. OK and double click share the same check
 * and result, while Cancel returns false.
 */
using System.Windows;
using System.Windows.Input;
using Cymevio.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;


namespace Cymevio.Business.Editing
{
    /// <summary>
    /// Interaction logic for ItemSelectionWindow.xaml
    /// </summary>
    public partial class ItemSelectionWindow : Window
    {
        #region Public Fields

        public ProjectItem SelectedItem;      

        #endregion Public Fields

        #region Public Constructors

        public ItemSelectionWindow( string title)
        {
            InitializeComponent();
            this.Title=title;
        }

        #endregion Public Constructors

        #region Public Methods

        public void Init(IMainService mainService, IProjectService ips, string moduleName, string filter)
        {
            DbObjectCollection<DbObject> dboc= ips.GetItems(moduleName, filter ?? "");
            lvItems.ItemsSource = dboc;

            btnOK.Content = mainService.Localize("Commands", "Ok", "Ok");
            btnCancel.Content = mainService.Localize("Commands", "Cancel", "Cancel");
        }

        #endregion Public Methods

        #region Private Methods

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection the window stays open and SelectedItem keeps its previous value,
            // null on first use.
            if (lvItems.SelectedItem == null)
            {
                MessageBox.Show("Please select an item");
                return;
            }

            // The hard cast assumes every listed DbObject is a ProjectItem; any other type throws
            // InvalidCastException here.
            SelectedItem = (ProjectItem)lvItems.SelectedItem;
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Same rules as btnOK_Click, so a double click with nothing selected only shows the
        /// prompt.
        /// </summary>
        private void lvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lvItems.SelectedItem == null)
            {
                MessageBox.Show("Please select an item");
                return;
            }


            SelectedItem = (ProjectItem)lvItems.SelectedItem;
            this.DialogResult = true;
            this.Close();
        }

       

        #endregion Private Methods
    }
}
