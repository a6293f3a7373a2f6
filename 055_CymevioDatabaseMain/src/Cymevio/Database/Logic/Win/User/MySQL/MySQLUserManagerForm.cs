/*
 * Edits a MySQL user on the shared user form, adding a host, a database choice, an all-privileges
 * box and a list of named privileges. The database list is read from the provider when the form is
 * built and preselects the given database, or else the current one. EditData loads an existing
 * user and switches the form to edit mode. UpdateUser writes the host and privileges back into the
 * MySQLDbUser before the base SaveUser hands it to the manager.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Business.Logic.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data.User;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.User.MySQL
{
    /// <summary>
    /// MySQL user: host, password, and the privileges granted on one database (or all of them).
    /// </summary>
    public class MySQLUserManagerForm : UserManagerForm
    {
        /// <summary>
        /// The privileges offered, in display order; a loaded user's privileges that are not in
        /// this list get no check.
        /// </summary>
        private static readonly string[] PrivilegeNames = { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "INDEX", "EXECUTE" };
        /// <summary>
        /// % is the starting host and also what an empty host becomes on save.
        /// </summary>
        private readonly TextBox hostText = new TextBox { Width = 220, Text = "%" };
        private readonly ComboBox databaseCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly CheckBox allCheck;
        private readonly CheckedListBox privilegeList = new CheckedListBox { Width = 220, Height = 150, CheckOnClick = true };

        public MySQLUserManagerForm(DatabaseProvider provider, UserManager userManager, DbObjectCollection<DbObject> users, DbObject database, Mode mode, IMessageService ims)
            : base(provider, userManager, mode, ims)
        {
            optionsPanel.Controls.Add(new Label { Text = "Host", AutoSize = true });
            optionsPanel.Controls.Add(hostText);
            optionsPanel.Controls.Add(new Label { Text = "Database", AutoSize = true });
            optionsPanel.Controls.Add(databaseCombo);
            allCheck = AddOption("All privileges");
            optionsPanel.Controls.Add(privilegeList);
            privilegeList.Items.AddRange(PrivilegeNames);
            foreach (var db in provider.GetDbObjects(DbObjectType.Database, null, false))
                databaseCombo.Items.Add(db.Name);
            databaseCombo.SelectedItem = database != null ? database.Name : provider.CurrentDatabaseName;
        }

        protected override DbUser NewUser()
        {
            return new MySQLDbUser(UserName, provider);
        }

        /// <summary>
        /// Does nothing for null. The mode is switched before InitData so that the name box turns
        /// read-only. Each database in the user's Priviliges selects that database and resets the
        /// checks from its list, so with several databases only the last one's database and checks
        /// remain.
        /// </summary>
        public void EditData(MySQLDbUser user)
        {
            if (user == null)
                return;
            // EditUser opens this form with Mode.New: loading a user here is what makes it an edit.
            mode = Mode.Edit;
            Text = "Edit User";
            InitData(user);
            hostText.Text = user.Host;
            allCheck.Checked = user.AllPrivileges;
            foreach (var pair in user.Priviliges)
            {
                databaseCombo.SelectedItem = pair.Key;
                for (int i = 0; i < privilegeList.Items.Count; i++)
                    privilegeList.SetItemChecked(i, pair.Value.Contains(privilegeList.Items[i].ToString()));
            }
        }

        /// <summary>
        /// Selects the database, sets the all box and checks exactly the named privileges; names
        /// not in the list are ignored. For example, ("shop", false, "SELECT", "DROP") checks only
        /// those two.
        /// </summary>
        public void SetPrivileges(string database, bool all, params string[] privileges)
        {
            databaseCombo.SelectedItem = database;
            allCheck.Checked = all;
            for (int i = 0; i < privilegeList.Items.Count; i++)
                privilegeList.SetItemChecked(i, System.Array.IndexOf(privileges, privilegeList.Items[i].ToString()) >= 0);
        }

        /// <summary>
        /// Privileges are rebuilt from scratch: Priviliges is cleared and then gets at most one
        /// entry, for the selected database.
        /// </summary>
        protected override void UpdateUser()
        {
            base.UpdateUser();
            var user = (MySQLDbUser)User;
            user.Host = hostText.Text.Trim().Length > 0 ? hostText.Text.Trim() : "%";
            user.AllPrivileges = allCheck.Checked;
            user.Priviliges.Clear();
            var granted = new List<string>();
            foreach (var item in privilegeList.CheckedItems)
                granted.Add(item.ToString());
            // An entry is written only when a database is selected and either all is checked or at
            // least one privilege is checked. With all checked and nothing in the list, the entry
            // holds an empty list.
            if (databaseCombo.SelectedItem != null && (allCheck.Checked || granted.Count > 0))
                user.Priviliges[databaseCombo.SelectedItem.ToString()] = granted;
        }
    }
}
