/*
 * Restores a backup: the click handler opens a modal restore dialog for the current connection's
 * provider. It passes in a file path only when it is clicked with a project item.
 */
namespace Cymevio.Database.Main
{
    using Cymevio.Business.Data.Base;
    using Cymevio.Business.Framework;
    using Cymevio.Database.Logic.Win;
    using Cymevio.Database.Provider;
    using Cymevio.Framework.Services;
    using System.Drawing;

    public class DbBackupImport : BaseAppCommand
    {
        public string BackupFolder = "";

        public DbBackupImport()
        {
            this.Name = "DbBackupImport";
            this.Title = "Restore";
            base.Tooltip = "Restore Backup";
            this.Icon = Common.ImageLib.BackupImport16;
            base.UseProjectItem = false;
        }

        /// <summary>
        /// If obj is a ProjectItem, its FullPath is preselected in the dialog; any other argument,
        /// null included, leaves the path empty. The handler returns true once the dialog closes.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            string selectedFile = string.Empty;
            if (obj is ProjectItem)
            {
                selectedFile = ((ProjectItem) obj).FullPath;
            }
            // The using block disposes the dialog after the modal call returns. The main form is
            // passed as the dialog's owner.
            using (BackupImportDialog dialog = new BackupImportDialog(base.Connection.Provider, this.ims, selectedFile))
            {
                dialog.ShowDialog(this.mainService.MainForm);
            }
            return true;
        }
    }
}
