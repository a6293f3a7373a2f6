/*
 * Dialog that hosts an entity edit control with localized Save and Cancel buttons. InitData stores
 * the services and data, then hands the same arguments to dataEditCtrl, which does the editing;
 * Save later asks that control to write to the database. Failures in either step are shown in a
 * message box rather than thrown, so the window stays open.
 */
using System;
using System.Windows;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Data.Base;
using System.Data;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework;

namespace Cymevio.Business.Editing
{
    /// <summary>
    /// Interaction logic for DataFormDialog.xaml
    /// </summary>
    public partial class DataFormDialog : Window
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

        public DataFormDialog( string title)
        {
            InitializeComponent();
            this.Title= title;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// An exception from the control's setup is reported and swallowed, leaving the dialog open
        /// with the control in whatever state it reached.
        /// </summary>
        public void InitData(IMainService mainService, IMessageService ims, IEditorGuiService ideservice, EntityEditorManager eeman, NEntityEditor ente,  DataTable dt, DataRow drow, bool edit, string newcontent)
        {
            this.mainService = mainService;
            this.ideservice = ideservice;
            this.eeman = eeman;
            this.dt = dt;
            this.drow = drow;
            this.edit = edit;

          
            btnSave.Content = mainService.Localize("Commands", "Save", "Save");
            btnCancel.Content = mainService.Localize("Commands", "Cancel", "Cancel");

            try
            {
                dataEditCtrl.InitData(mainService, ims, ideservice, eeman, ente, dt,  drow, edit, newcontent);        
            }

            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Assigned by InitData; null until then.
        /// </summary>
        IMainService mainService;
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so a message from an earlier attempt never stays beside a new result;
            // on failure the label and a message box both show the exception text.
            lbInfo.Content = "";
            try
            {
                dataEditCtrl.SaveToDb();
                lbInfo.Content = "Saved successfully";
            }
            catch (Exception ex)
            {
                lbInfo.Content = ex.Message;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Closes without setting DialogResult, so a ShowDialog caller receives false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

      
        #endregion Private Methods
    }
}
