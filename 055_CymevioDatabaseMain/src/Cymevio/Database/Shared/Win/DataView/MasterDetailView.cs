/*
 * Reads a master-detail script into sections, gives each section a grid, and runs each section's
 * query. A "var _x = ..." section is a master: selecting one of its rows reruns every section
 * whose query contains "@_x.", which puts that row's column values into the query. Run and
 * SelectRow call each other. When a master runs, it selects row 0 and reruns its details, and a
 * chain of masters cascades the same way. The sections list is the shared state. Each section
 * keeps its variable, query, connection, grid, last result and selected row index, and ValueOf
 * reads them back when a dependent query is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Shows a master-detail definition (.mdview): "#Name:" sections, each one query, optionally
    /// "var _x = query;" so later queries can use "@_x.Column", the value of that column in the
    /// row selected in _x's grid. Selecting a row reruns the queries that depend on it.
    /// "#Connection:" runs a section on another connection of the project.
    /// </summary>
    public class MasterDetailView : BaseWorkControlWin
    {
        private static readonly Regex ReferenceRegex = new Regex(@"@(_\w+)\.(\w+)");
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
        /// <summary>
        /// Keeps the order of the script. Lookups by name or variable use List.Find, so when two
        /// sections share a name or variable, the first one wins.
        /// </summary>
        private readonly List<Section> sections = new List<Section>();

        private class Section
        {
            public string Name;
            public string Variable;
            public string Query;
            public string Connection;
            public DataGridView Grid;
            public DataTable Data;
            /// <summary>
            /// Index into Data.Rows of the chosen master row. Run resets it to 0, and ValueOf reads
            /// it. When Data has no rows, index 0 is out of range, and ValueOf then yields DBNull.
            /// </summary>
            public int SelectedRow;
        }

        public MasterDetailView()
        {
            Controls.Add(layout);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var pitem = hint as ProjectItem;
            // The hint may be the script text itself or a project item. For a project item, its
            // Data string is used, or else its stream.
            string script = hint as string;
            if (pitem != null)
            {
                ProjectItem = pitem;
                if (DbProvider == null)
                    DbProvider = pitem.DbProvider;
                script = pitem.Data as string;
                if (script == null && pitem.DataAsStream != null)
                {
                    // Rewinds the stream before reading, because it may have been read before. The
                    // text is then read as UTF-8.
                    pitem.DataAsStream.Position = 0;
                    script = new StreamReader(pitem.DataAsStream, Encoding.UTF8).ReadToEnd();
                }
            }
            try
            {
                LoadScript(script ?? string.Empty);
            }
            catch (Exception ex)
            {
                // Parse or query errors, including an unknown #Connection, are shown in a dialog
                // instead of being thrown out of InitControl.
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Reads the sections of the definition and runs them in order.
        /// </summary>
        public void LoadScript(string script)
        {
            // Starts from an empty list, grid layout and row styles, so loading a second script
            // does not add to the first.
            sections.Clear();
            layout.Controls.Clear();
            layout.RowStyles.Clear();
            Section current = null;
            var query = new StringBuilder();
            foreach (var raw in script.Split('\n'))
            {
                string line = raw.Trim();
                // "#Name:" is 6 characters, so Substring(6) keeps the text after it. Any lines
                // before the first #Name have no section and are dropped.
                if (line.StartsWith("#Name:", StringComparison.OrdinalIgnoreCase))
                {
                    // Finishes the previous section with the query lines gathered so far. Close
                    // then empties the buffer for the new section.
                    Close(current, query);
                    current = new Section { Name = line.Substring(6).Trim() };
                    sections.Add(current);
                }
                else if (line.StartsWith("#Connection:", StringComparison.OrdinalIgnoreCase) && current != null)
                    current.Connection = line.Substring(12).Trim();
                else if (line.Length > 0 && !line.StartsWith("--") && current != null)
                    query.AppendLine(line);
            }
            // The last section has no following #Name, so it is finished here after the loop.
            Close(current, query);

            // Each section gets one row of equal height. For example, 3 sections get 33.3% each.
            // With no sections the loop does not run, so there is no division by zero.
            layout.RowCount = sections.Count;
            foreach (var section in sections)
            {
                var box = new GroupBox { Text = section.Name, Dock = DockStyle.Fill };
                section.Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                // Copies the loop variable into a local so each handler keeps its own section.
                var s = section;
                section.Grid.SelectionChanged += delegate
                {
                    // When Run binds a new DataSource, the current row is usually index 0, which
                    // equals the SelectedRow that Run just set. In that case the guard skips a
                    // second rerun of the dependent sections.
                    if (s.Grid.CurrentRow != null && s.Grid.CurrentRow.Index != s.SelectedRow)
                        SelectRow(s.Name, s.Grid.CurrentRow.Index);
                };
                box.Controls.Add(section.Grid);
                layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / sections.Count));
                layout.Controls.Add(box);
            }
            // Runs the sections in script order. A detail section is therefore run when each of
            // its masters runs, and again in its own turn.
            foreach (var section in sections)
                Run(section);
        }

        private static void Close(Section section, StringBuilder query)
        {
            if (section == null)
                return;
            // Trims the gathered text and strips trailing semicolons. For example, "var _m =
            // select * from a;" becomes "var _m = select * from a".
            string text = query.ToString().Trim().TrimEnd(';').Trim();
            // A leading "var _name =" (ignoring case) marks the section as a master. The prefix is
            // cut off, so only "select * from a" is sent as the query.
            var m = Regex.Match(text, @"^var\s+(_\w+)\s*=\s*", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                section.Variable = m.Groups[1].Value;
                text = text.Substring(m.Length);
            }
            section.Query = text;
            query.Clear();
        }

        /// <summary>
        /// The rows shown for a section, by its #Name.
        /// </summary>
        public DataTable GetData(string name)
        {
            var section = sections.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
            // Returns null when no section has that name, or when the section has not run yet.
            return section == null ? null : section.Data;
        }

        /// <summary>
        /// Selects a row of a section and reruns the sections that use its values.
        /// </summary>
        public void SelectRow(string name, int rowIndex)
        {
            var section = sections.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
            if (section == null)
                return;
            section.SelectedRow = rowIndex;
            // A section without a variable has no dependents, so only the index is stored.
            if (section.Variable == null)
                return;
            foreach (var other in sections)
                if (other != section && other.Query.Contains("@" + section.Variable + "."))
                    Run(other);
        }

        private DatabaseProvider ProviderOf(Section section)
        {
            // Uses the control's own provider when the section names no connection, or when there
            // is no project service to resolve one.
            if (string.IsNullOrEmpty(section.Connection) || projectService == null)
                return DbProvider;
            var provider = projectService.GetDbProvider(section.Connection);
            if (provider == null)
                throw new InvalidOperationException("Could not find the connection: " + section.Connection);
            return provider;
        }

        private void Run(Section section)
        {
            var provider = ProviderOf(section);
            bool noSql = provider is NoSqlProvider;
            // Oracle takes ":" as its parameter marker, and other databases take "@".
            string prefix = provider.ProviderType == ProviderType.Oracle ? ":" : "@";
            var parameters = new List<DbParameter>();
            // Each reference in a SQL query becomes a numbered parameter. For example, "where a =
            // @_c.Id and b = @_c.Code" becomes "where a = @p0 and b = @p1", with p0 and p1 set
            // from the selected row of _c.
            string query = ReferenceRegex.Replace(section.Query, m =>
            {
                object value = ValueOf(m.Groups[1].Value, m.Groups[2].Value);
                if (noSql)
                    return value == DBNull.Value ? "null" : Newtonsoft.Json.JsonConvert.ToString(value.ToString()).Trim('"');
                string name = prefix + "p" + parameters.Count;
                parameters.Add(provider.CreateParameter(name, value));
                return name;
            });
            section.Data = noSql ? provider.ExecuteQuery(query) : provider.ExecuteQuery(null, section.Name, query, parameters.ToArray());
            // Naming the table after the section ties the result to the name that GetData looks
            // up.
            section.Data.TableName = section.Name;
            section.SelectedRow = 0;
            section.Grid.DataSource = section.Data;
            // Selecting row 0 reruns this section's dependents, so details follow a refreshed
            // master.
            SelectRow(section.Name, 0);
        }

        private object ValueOf(string variable, string column)
        {
            var master = sections.Find(s => s.Variable == variable);
            // Returns DBNull when no section declares the variable, the master has not run, the
            // selected row is past the end (for example, an empty result), or the column is
            // missing.
            if (master == null || master.Data == null || master.SelectedRow >= master.Data.Rows.Count || !master.Data.Columns.Contains(column))
                return DBNull.Value;
            return master.Data.Rows[master.SelectedRow][column];
        }
    }
}
