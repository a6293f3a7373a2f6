/*
 * Compares two database schemas and lists the differences in a grid. InitControl offers the
 * project's connections in both combos, and the Compare button passes the selected pair to
 * Compare. Compare checks that both are set, runs the static comparison on their providers and
 * binds the resulting table. The static Compare loads each object type from both sides by name and
 * reports names present on one side only. For tables present on both sides, it hands the pair to
 * CompareColumns, which compares columns by a text description of type, size and nullability.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Logic.Win.Db
{
    /// <summary>
    /// Compares the schemas of two connections: tables, views, procedures and functions present
    /// on one side only, and, for tables on both sides, the columns missing or typed differently.
    /// </summary>
    public class SchemaDiffControl : BaseWorkControlWin
    {
        /// <summary>
        /// The order of this array sets the order of the result rows: all table rows, then views,
        /// procedures and functions.
        /// </summary>
        private static readonly DbObjectType[] ComparedTypes = { DbObjectType.Table, DbObjectType.View, DbObjectType.Procedure, DbObjectType.Function };
        private readonly ComboBox sourceCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "ConnectionName" };
        private readonly ComboBox targetCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "ConnectionName" };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

        public SchemaDiffControl()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(new Label { Text = "Source", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(sourceCombo);
            bar.Controls.Add(new Label { Text = "Target", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(targetCombo);
            var compareButton = new Button { Text = "Compare" };
            compareButton.Click += delegate
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Compare(sourceCombo.SelectedItem as ConnectionData, targetCombo.SelectedItem as ConnectionData);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            };
            bar.Controls.Add(compareButton);
            Controls.Add(resultGrid);
            Controls.Add(bar);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            sourceCombo.Items.Clear();
            targetCombo.Items.Clear();
            // Without a project service or project, both combos stay empty and Compare reports
            // that two connections must be selected.
            if (projectService != null && projectService.Project != null)
            {
                foreach (ConnectionData connection in projectService.Project.ConnectionContainer.Connections)
                {
                    sourceCombo.Items.Add(connection);
                    targetCombo.Items.Add(connection);
                }
            }
            // The connection the control was opened with becomes the source when it is one of the
            // project's connections; the target is left for the user to pick.
            if (cd != null && sourceCombo.Items.Contains(cd))
                sourceCombo.SelectedItem = cd;
        }

        /// <summary>
        /// One row per difference: object type, name, what differs and the source and target side.
        /// </summary>
        public DataTable Compare(ConnectionData source, ConnectionData target)
        {
            // The exception is shown by the Compare button's error handler.
            if (source == null || target == null)
                throw new InvalidOperationException("Select the two connections to compare.");
            var result = Compare(source.DbProvider, target.DbProvider);
            resultGrid.DataSource = result;
            return result;
        }

        public static DataTable Compare(DatabaseProvider source, DatabaseProvider target)
        {
            var result = new DataTable("SchemaDiff");
            result.Columns.Add("ObjectType");
            result.Columns.Add("Name");
            result.Columns.Add("Difference");
            result.Columns.Add("Source");
            result.Columns.Add("Target");

            foreach (var type in ComparedTypes)
            {
                var sourceObjects = ByName(source, type);
                var targetObjects = ByName(target, type);
                // Objects found on both sides that are not tables get no row; only table pairs are
                // compared further.
                foreach (var name in sourceObjects.Keys)
                {
                    DbObject other;
                    if (!targetObjects.TryGetValue(name, out other))
                        result.Rows.Add(type.ToString(), name, "Missing in target", name, string.Empty);
                    else if (type == DbObjectType.Table)
                        CompareColumns((DbTable)sourceObjects[name], (DbTable)other, result);
                }
                foreach (var name in targetObjects.Keys)
                    if (!sourceObjects.ContainsKey(name))
                        result.Rows.Add(type.ToString(), name, "Missing in source", string.Empty, name);
            }
            return result;
        }

        private static SortedDictionary<string, DbObject> ByName(DatabaseProvider provider, DbObjectType type)
        {
            // Names are compared ignoring case, so Orders and ORDERS count as the same object, and
            // the sorted keys give rows in name order; if two objects differ only in case, the
            // last one listed wins.
            var objects = new SortedDictionary<string, DbObject>(StringComparer.OrdinalIgnoreCase);
            DbObjectCollection<DbObject> list;
            try
            {
                list = provider.GetDbObjects(type, null, true);
            }
            catch (NotSupportedException)
            {
                return objects;
            }
            foreach (var dbo in list)
                objects[dbo.Name] = dbo;
            return objects;
        }

        private static void CompareColumns(DbTable source, DbTable target, DataTable result)
        {
            source.LoadDbTable(false);
            target.LoadDbTable(false);
            var targetColumns = new Dictionary<string, DbColumn>(StringComparer.OrdinalIgnoreCase);
            foreach (DbColumn column in target.Columns)
                targetColumns[column.Name] = column;
            // sourceNames is filled in the first loop so the second can find target columns with
            // no source counterpart; column names also match ignoring case.
            var sourceNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbColumn column in source.Columns)
            {
                sourceNames.Add(column.Name);
                // Column rows use the source table's name, also for columns that exist only in the
                // target.
                string name = source.Name + "." + column.Name;
                DbColumn other;
                if (!targetColumns.TryGetValue(column.Name, out other))
                    result.Rows.Add("Column", name, "Missing in target", Describe(column), string.Empty);
                else if (Describe(column) != Describe(other))
                    result.Rows.Add("Column", name, "Different definition", Describe(column), Describe(other));
            }
            foreach (DbColumn column in target.Columns)
                if (!sourceNames.Contains(column.Name))
                    result.Rows.Add("Column", source.Name + "." + column.Name, "Missing in source", string.Empty, Describe(column));
        }

        private static string Describe(DbColumn column)
        {
            // E.g. a nullable varchar of size 50 gives "VARCHAR(50) NULL" and a non-null int with
            // size 0 gives "INT NOT NULL"; the type name is upper-cased, so types differing only
            // in case compare equal.
            return column.ColumnTypeName.ToUpperInvariant() + (column.Size > 0 ? "(" + column.Size + ")" : string.Empty) + (column.AllowDBNull ? " NULL" : " NOT NULL");
        }
    }
}
