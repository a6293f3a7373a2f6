/*
 * Read-only dialog that passes a content string to dataViewCtrl for display and offers a localized
 * OK button; OK and Cancel just close, while a double click on lvItems closes with DialogResult
 * true.
 */
using System.Windows;
using System.Windows.Input;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Data.Base;
using System.Data;


namespace Cymevio.Business.Editing
{
    /// <summary>
    /// Interaction logic for DataViewDialog.xaml
    /// </summary>
    public partial class DataViewDialog : Window
    {
        #region Public Fields

        public ProjectItem SelectedItem;      

        #endregion Public Fields

        #region Private Fields
        IEditorGuiService ideservice;
        EntityEditorManager eeman;

        DataTable dt;
        DataRow drow;

        bool edit;

        #endregion Private Fields

        #region Public Constructors

        public DataViewDialog( string title)
        {
            InitializeComponent();
            this.Title=title;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Only the content is forwarded; mainService is used just to localize the OK caption.
        /// </summary>
        public void InitData(Cymevio.Framework.Services.IMainService mainService, string newcontent)
        {
           
            btnOK.Content = mainService.Localize("Commands", "Ok", "Ok");          
            
            dataViewCtrl.InitData( newcontent);

        }

       

        #endregion Public Methods

        #region Private Methods
      
        /// <summary>
        /// Closes without a DialogResult, so ShowDialog returns false, the same as Cancel.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void lvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult throws InvalidOperationException unless the window was opened
            // with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

       

        #endregion Private Methods
    }
}
