using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Lets the user pick one of the data sources for the selected items of a module; OK sets it
    /// as the DataSource of each item and saves the project.
    /// </summary>
    public class SetDataSourceDialog : Form
    {
        private readonly List<ProjectItem> selItems;
        private readonly IMessageService ims;
        private readonly IProjectService projectService;
        private readonly ListBox lbSources = new ListBox();

        /// <summary>
        /// The list shows dsObjs in their given order. selItems may contain null entries; they are
        /// skipped both for preselection and when setting the data source.
        /// </summary>
        public SetDataSourceDialog(List<DbObject> dsObjs, List<ProjectItem> selItems, IMessageService ims, IProjectService projectService, string moduleName)
        {
            this.selItems = selItems;
            this.ims = ims;
            this.projectService = projectService;

            Text = "Set Data Source - " + moduleName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 300);
            lbSources.SetBounds(12, 12, 336, 240);
            lbSources.DisplayMember = "Name";
            foreach (DbObject dso in dsObjs)
                lbSources.Items.Add(dso);
            // The current data source of the first item is preselected.
            if (selItems.Count > 0 && selItems[0] != null)
                foreach (DbObject dso in dsObjs)
                    if (dso.Name == selItems[0].DataSource)
                        lbSources.SelectedItem = dso;

            // OK has no DialogResult of its own, so the dialog stays open until btnOK_Click sets
            // one after a successful save.
            var btnOK = new Button { Text = "OK", Left = 192, Top = 265, Width = 75 };
            var btnCancel = new Button { Text = "Cancel", Left = 273, Top = 265, Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lbSources, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var source = lbSources.SelectedItem as DbObject;
            // With nothing selected, a warning is shown and the dialog stays open.
            if (source == null)
            {
                ims.ShowWarningDialog("Please select a data source.");
                return;
            }
            try
            {
                foreach (ProjectItem item in selItems)
                {
                    if (item != null)
                        item.DataSource = source.Name;
                }
                // The items are changed before the save. If SaveProject throws, the error is shown
                // and the dialog stays open, but the items keep the new data source.
                projectService.SaveProject();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
