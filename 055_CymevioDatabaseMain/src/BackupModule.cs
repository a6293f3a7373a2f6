/*
 * Lists database backup files kept in a per-provider folder under the user's Documents directory,
 * and exposes three commands over them: create, restore and delete. The application-level Init
 * builds the commands. The connection-level Init then works out the backup folder and hands it to
 * each command, so the first Init must have run before the second. The item list is rebuilt from
 * disk on every GetItems call, joining the current folder with a second folder under "Database
 * Master\Backup" when that one exists. A successful backup is added to the list, and a delete
 * removes both the files and their list entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Base;
using Cymevio.Database.Backup.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Objects;
using System.IO;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using System.Windows.Forms;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class BackupModule : BaseModule, IModuleItemProvider
    {
        /// <summary>
        /// Set by Init(ConnectionData, ...) to &lt;Documents&gt;\Database Backups\&lt;provider
        /// first name&gt;; it stays empty until then.
        /// </summary>
        public string DbBackupFolder = "";
        /// <summary>
        /// Second folder that LoadItems scans, and only when it exists; this module never creates
        /// it.
        /// </summary>
        public string backupFolderOld = "";

        private DbBackupDelete dbBackupDelete;
        private DbBackupRestore dbBackupRestore;
        private DbBackupNew dbBackupNew;

        /// <summary>
        /// Backing list returned by GetItems; it is cleared and refilled from disk on each call, so
        /// it carries nothing over between calls.
        /// </summary>
        DbObjectCollection<DbObject> _items = new DbObjectCollection<DbObject>();

        public BackupModule()
        {
            Name = "BackupModule";

            RibbonBarName = "Backup";
            RibbonMenuName = "Admin";

            IsFree = false;
            Title = "Backups";
            ModuleName = "Backups";
            Tooltip = "Database Backups";

            Priority = 505;
            DbObjectType = DbObjectType.Container;

            ConnectionRequired = true;
            AddToToolBar = true;

            ItemIcon = ImageLib.DbBackup16;
            SmallIcon = ImageLib.DbBackup16;
            LargeIcon = ImageLib.DbBackup24;

            ConnectionRequired = true;
            ViewPreview = false;

            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.DB2L);
            SupportedProviderTypes.Add(ProviderType.Odbc);
            SupportedProviderTypes.Add(ProviderType.MariaDB);
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.SqlServerCe);
            SupportedProviderTypes.Add(ProviderType.SqLite);
            SupportedProviderTypes.Add(ProviderType.MongoDB);
            SupportedProviderTypes.Add(ProviderType.Access);
            SupportedProviderTypes.Add(ProviderType.Informix);
        }

        /// <summary>
        /// Creates the three commands, which must exist before the connection-level Init sets their
        /// BackupFolder. The create and delete commands get ParentModule because they change this
        /// module's list; the delete command casts it back to BackupModule.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            dbBackupNew = new DbBackupNew();
            Commands.Add(dbBackupNew);
            dbBackupNew.ParentModule = this;

            dbBackupRestore =  new DbBackupRestore();
            Commands.Add(dbBackupRestore);

            dbBackupDelete = new DbBackupDelete();
            dbBackupDelete.ParentModule = this;
            Commands.Add(dbBackupDelete);
        }

        /// <summary>
        /// Ignores refresh, parent and folder: every call rescans the disk, so a file added or
        /// removed outside the program shows up on the next call.
        /// </summary>
        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            LoadItems();
            return _items;
        }


        /// <summary>
        /// Makes the module its own item provider and derives both folders from the connection's
        /// provider type, so a given provider always maps to the same folder. The folder is created
        /// when missing so that LoadItems can list it. Assigning the path to the commands throws if
        /// the application-level Init has not created them yet.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            backupFolderOld = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "Database Master", "Backup", cd.DbProvider.ProviderType.FirstName());
            DbBackupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "Database Backups", cd.DbProvider.ProviderType.FirstName());
            if (!Directory.Exists(DbBackupFolder))
                Directory.CreateDirectory(DbBackupFolder);

            dbBackupNew.BackupFolder = DbBackupFolder;
            dbBackupRestore.BackupFolder = DbBackupFolder;
            dbBackupDelete.BackupFolder = DbBackupFolder;
        }

        /// <summary>
        /// Lists top-level files only, because GetFiles is called without a search option. Files
        /// from the current folder come first, then those from the second folder, and a file name
        /// present in both folders yields two items.
        /// </summary>
        public void LoadItems()
        {
            _items.Clear();
            foreach (string file in Directory.GetFiles(DbBackupFolder))
                AddFileInfo(file);
            if (Directory.Exists(backupFolderOld))
                foreach (string file in Directory.GetFiles(backupFolderOld))
                    AddFileInfo(file);
        }

        /// <summary>
        /// Wraps one file as a list item; Tag holds the FileInfo that the delete command reads to
        /// find the file on disk.
        /// </summary>
        private void AddFileInfo(string file)
        {
            var fi = new FileInfo(file);
            var item = new ProjectItem();
            item.Tag = fi;
            item.Name = fi.Name;
            item.FullPath = file;
            item.PropertiesData = fi;
            item.ModuleName = ModuleName;
            item.Image = ImageLib.DbBackup16;
            _items.Add(item);
        }
    }

    public class DbBackupNew : BaseAppCommand
    {
        public string BackupFolder = "";

        public DbBackupNew()
        {
            CommandType = AppCommnadType.GlobalCommand;
            Name = "DbBackupNew";
            Title = "Backup";
            Tooltip = "Backup Database";
            ItemIcon = ImageLib.BackupDb16;

            UseProjectItem = false;
            StoreInProject = false;
        }

        /// <summary>
        /// The dialog is modal, and only a successful backup adds its file to the module's list, so
        /// a cancelled or failed run leaves the list unchanged. The method returns true either way.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            using (var frm = new BackupExportDialog(ims, Connection.Provider,
                BackupFolder, new BackupExportSettings()))
            {
                frm.ShowDialog(mainService.MainForm);
                if (frm.BackupSuccess)
                    ParentModule.AddItem(frm.BackupFile);
            }
            return true;
        }
    }

    public class DbBackupRestore : BaseAppCommand
    {
        public string BackupFolder = "";

        public DbBackupRestore()
        {
            Name = "DbRestore";
            Title = "Restore";
            Tooltip = "Restore Backup";
            ItemIcon = ImageLib.BackupImport16;

            UseProjectItem = false;
        }

        /// <summary>
        /// When obj is not a ProjectItem, the dialog opens with an empty path.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem item = obj as ProjectItem;
            string file = String.Empty;
            if (item != null)
                file = item.FullPath;
            using (var frm = new BackupImportDialog(Connection.DbProvider, ims, file))
                frm.ShowDialog(mainService.MainForm);
            return true;
        }
    }

    public class DbBackupDelete : BaseAppCommand
    {
        public string BackupFolder = "";

        public DbBackupDelete()
        {
            Name = "DbBackupDelete";
            Title = "Drop";
            Tooltip = "Drop Backup";
            ItemIcon = ImageLib.Delete16;

            UseProjectItem = false;
        }

        /// <summary>
        /// Answering No returns false and deletes nothing. Each item is handled on its own: a
        /// failure in the inner block, whether in the file delete or in reading the FileInfo from
        /// Tag, is swallowed, so the entry is still removed from the list. Errors raised while
        /// removing the entry are shown, and the loop goes on to the next item.
        /// </summary>
        public override bool OnClick(object sender, List<object> items)
        {
            if (ims.ShowQuestionDialog("Do you want to delete selected files?") == NMessageBoxResult.No)
                return false;
            BackupModule module = (BackupModule)ParentModule;
            foreach (object obj in items)
            {
                try
                {
                    ProjectItem item = obj as ProjectItem;
                    try
                    {
                        File.Delete(((FileInfo) item.Tag).FullName);
                    }
                    catch {}
                    module.Items.RemoveItem(item);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
            return true;
        }
    }


}
