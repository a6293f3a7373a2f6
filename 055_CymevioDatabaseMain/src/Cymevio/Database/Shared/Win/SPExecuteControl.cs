/*
 * Runs a stored procedure or function chosen from a combo, with its parameters edited in a
 * four-column table. InitControl finds the executer in the project item, or creates one matching
 * the hint. PopulateObjects then lists objects of the executer's kind and calls SelectObject with
 * the saved name. SelectObject calls LoadParameters, which fills the rows and puts back values
 * saved for that same object. Execute turns the rows into prefixed command parameters and fills
 * them into the provider's call text. Save copies the rows back into the executer before storing
 * the project item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win
{
    /// <summary>
    /// Runs a stored procedure or function with a parameter form. The call (object name and
    /// parameter values) is kept in the project item's executer (.spexec / .funexec).
    /// </summary>
    public class SPExecuteControl : BaseWorkControlWin
    {
        /// <summary>
        /// The items are DbObject instances, and the combo shows each one by its Name.
        /// </summary>
        private readonly ComboBox objectCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300, DisplayMember = "Name" };
        private readonly DataGridView parameterGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        /// <summary>
        /// Columns added by name only are string columns. The Value column therefore holds text,
        /// and Execute and Save treat its values as such.
        /// </summary>
        private readonly DataTable parameters = new DataTable("Parameters");
        private BaseDbObjectExecuter executer;
        /// <summary>
        /// Set while SelectObject sets the combo. The change handler then skips its own
        /// LoadParameters call, because SelectObject loads the parameters itself right after.
        /// </summary>
        private bool selecting;

        public SPExecuteControl()
        {
            parameters.Columns.Add("Name");
            parameters.Columns.Add("Type");
            parameters.Columns.Add("Direction");
            parameters.Columns.Add("Value");
            parameterGrid.DataSource = parameters;

            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(objectCombo);
            var executeButton = new Button { Text = "Execute" };
            executeButton.Click += delegate { RunExecute(); };
            bar.Controls.Add(executeButton);
            var saveButton = new Button { Text = "Save" };
            saveButton.Click += delegate { Save(); };
            bar.Controls.Add(saveButton);
            objectCombo.SelectedIndexChanged += delegate
            {
                if (!selecting)
                    LoadParameters(objectCombo.SelectedItem as DbObject);
            };

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(parameterGrid);
            split.Panel2.Controls.Add(resultGrid);
            Controls.Add(split);
            Controls.Add(bar);
        }

        public BaseDbObjectExecuter Executer
        {
            get { return executer; }
        }

        /// <summary>
        /// The hint is the project item holding the executer, or a procedure or function picked
        /// in the explorer.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            // Falls back to the ProjectItem already set on the control when the hint is not a
            // project item.
            var pitem = hint as ProjectItem ?? ProjectItem;
            if (pitem != null)
            {
                ProjectItem = pitem;
                executer = pitem.Data as BaseDbObjectExecuter;
                if (DbProvider == null && pitem.DbProvider != null)
                    DbProvider = pitem.DbProvider;
            }
            var dbo = hint as DbObject;
            if (executer == null)
            {
                // A function hint creates a FunctionExecuter. Any other hint, or no hint, creates
                // a procedure executer.
                executer = dbo is DbFunction ? (BaseDbObjectExecuter)new FunctionExecuter() : new SProcedureExecuter();
                if (pitem != null)
                    pitem.Data = executer;
            }
            // A project item is also a DbObject. It is excluded so that its name is not taken as
            // the procedure name.
            if (dbo != null && !(dbo is ProjectItem))
                executer.DbObjectName = dbo.Name;
            InitShield = true;
            PopulateObjects();
            InitShield = false;
        }

        public void PopulateObjects()
        {
            objectCombo.Items.Clear();
            if (DbProvider == null)
                return;
            // A function executer lists functions, and any other executer lists procedures.
            var type = executer.DbObjectType == DbObjectType.Function ? DbObjectType.Function : DbObjectType.Procedure;
            foreach (var dbo in DbProvider.GetDbObjects(type, null, false))
                objectCombo.Items.Add(dbo);
            SelectObject(executer.DbObjectName);
        }

        /// <summary>
        /// Picks the procedure (or function) by name and fills the parameter form; false when the
        /// connection has none of that name.
        /// </summary>
        public bool SelectObject(string name)
        {
            // Compares names ignoring case and takes the first match. When nothing matches, the
            // combo selection and the parameter rows are left as they are.
            foreach (DbObject dbo in objectCombo.Items)
            {
                if (!string.Equals(dbo.Name, name, StringComparison.OrdinalIgnoreCase))
                    continue;
                selecting = true;
                objectCombo.SelectedItem = dbo;
                selecting = false;
                LoadParameters(dbo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the parameter form from the object's parameters; values saved with the call are
        /// put back.
        /// </summary>
        public void LoadParameters(DbObject dbo)
        {
            parameters.Rows.Clear();
            if (dbo == null)
                return;
            var saved = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // Compares names before DbObjectName is overwritten below. So saved values come back
            // only for the object they were saved with. For example, saved @id=5 for GetOrders
            // returns when GetOrders is loaded again, but switching to GetCustomers starts with
            // empty values.
            if (string.Equals(dbo.Name, executer.DbObjectName, StringComparison.OrdinalIgnoreCase))
                foreach (var p in executer.Parameters)
                    saved[p.ParameterName] = p.Value;
            executer.DbObjectName = dbo.Name;

            // An object that is not a DbProcedure is rebuilt as one from its schema and name, so
            // its parameter table can be read.
            var procedure = dbo as DbProcedure ?? new DbProcedure(dbo.Schema, dbo.Name, DbProvider);
            var table = procedure.Parameters;
            // A null parameter table leaves the form empty.
            if (table == null)
                return;
            foreach (DataRow row in table.Rows)
            {
                var name = Field(row, "PARAMETER_NAME");
                // The return value of a function is listed without a name.
                if (name.Length == 0)
                    continue;
                object value;
                // When nothing was saved under that name, the value stays null, and the row's
                // Value cell is then DBNull.
                saved.TryGetValue(name, out value);
                parameters.Rows.Add(name, Field(row, "DATA_TYPE"), Field(row, "PARAMETER_MODE"), value);
            }
        }

        private static string Field(DataRow row, string column)
        {
            // Returns an empty string when the parameter table has no such column, or when the
            // cell is DBNull.
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? row[column].ToString() : string.Empty;
        }

        /// <summary>
        /// Value of a parameter in the form; false when the form has no such parameter.
        /// </summary>
        public bool SetParameterValue(string name, object value)
        {
            foreach (DataRow row in parameters.Rows)
            {
                // Matches the first row whose name is equal ignoring case. A null value is stored
                // as DBNull.
                if (string.Equals(row["Name"].ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    row["Value"] = value ?? DBNull.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calls the selected object with the values of the form, each passed as a command
        /// parameter, and shows what it returns.
        /// </summary>
        public DataTable Execute()
        {
            var dbo = objectCombo.SelectedItem as DbObject;
            if (dbo == null)
                throw new InvalidOperationException("Select a " + (executer.DbObjectType == DbObjectType.Function ? "function" : "procedure") + ".");

            string prefix = DbProvider.ProviderType == ProviderType.Oracle ? ":" : "@";
            var names = new List<string>();
            var dbParameters = new List<DbParameter>();
            foreach (DataRow row in parameters.Rows)
            {
                // Strips any leading marker before adding the provider's own marker. For example,
                // "@id" becomes "id", then ":id" on Oracle or "@id" elsewhere.
                string name = row["Name"].ToString().TrimStart('@', ':');
                names.Add(prefix + name);
                // An empty cell counts as DBNull, so an empty string is never sent as a parameter
                // value.
                object value = row["Value"] == DBNull.Value || row["Value"].ToString().Length == 0 ? (object)DBNull.Value : row["Value"];
                dbParameters.Add(DbProvider.CreateParameter(prefix + name, value));
            }

            string call = DbProvider.GetExecuteStatement(dbo);
            // Puts the parameter names into the last "()" of the call text. For example, "name()"
            // becomes "name(@a, @b)", and any text after the parentheses is kept. When there is no
            // "()", the text is used unchanged, with the parameters still attached.
            int open = call.LastIndexOf("()", StringComparison.Ordinal);
            if (open >= 0)
                call = call.Substring(0, open) + "(" + string.Join(", ", names) + ")" + call.Substring(open + 2);

            var result = DbProvider.ExecuteQuery(null, dbo.Name, call, dbParameters.ToArray());
            resultGrid.DataSource = result;
            return result;
        }

        private void RunExecute()
        {
            try
            {
                // The wait cursor is set back to the default in finally, even when Execute throws
                // and the error dialog is shown.
                Cursor.Current = Cursors.WaitCursor;
                Execute();
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the call in the executer and stores the project item.
        /// </summary>
        public override bool Save()
        {
            // Rebuilds the saved parameter list from the form each time. Values are stored as
            // text, and DBNull becomes null.
            executer.Parameters.Clear();
            foreach (DataRow row in parameters.Rows)
            {
                var p = new DbParameterEx { ParameterName = row["Name"].ToString() };
                p.Value = row["Value"] == DBNull.Value ? null : row["Value"].ToString();
                executer.Parameters.Add(p);
            }
            // Without a project item or file service, only the in-memory executer is updated, and
            // the method reports success.
            if (ProjectItem == null || fileSys == null)
                return true;
            ProjectItem.Data = executer;
            // Chooses the stored type from the executer's class, so a function call is saved as a
            // FunctionExecuter and anything else as a procedure executer.
            string file = executer is FunctionExecuter ? fileSys.Save<FunctionExecuter>(ProjectItem) : fileSys.Save<SProcedureExecuter>(ProjectItem);
            IsDirty = false;
            return !string.IsNullOrEmpty(file);
        }
    }
}
