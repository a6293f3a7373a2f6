/*
 * Edits a database tool held as a project item and runs its SQL. InitControl picks the tool from
 * the hint, reloads it from the item's stored XML when the item is not new, and copies name,
 * group, script and parameters into the controls. UpdateTool copies them back before both Run and
 * Save. Run turns each parameter into an @-prefixed command parameter, executes the script through
 * DbProvider and shows the returned table. Save writes the tool as XML through the file service,
 * with a serializer that keeps the script. ProjectItem.Data holds the DbTool object except during
 * Save, when it briefly holds the XML stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win
{
    /// <summary>
    /// Edits a project tool (.stool): name, group, SQL script and its parameters. Run executes the
    /// script with the parameter values passed as command parameters and keeps the result.
    /// </summary>
    public class ToolEditor : BaseWorkControlWin
    {
        private readonly TextBox nameText = new TextBox { Width = 200 };
        private readonly TextBox groupText = new TextBox { Width = 150 };
        private readonly TextBox scriptText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, AcceptsTab = true, Font = new System.Drawing.Font("Courier New", 10f) };
        private readonly DataGridView parameterGrid = new DataGridView { Dock = DockStyle.Right, Width = 260 };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

        public ToolEditor()
        {
            parameterGrid.Columns.Add("Name", "Parameter");
            parameterGrid.Columns.Add("Value", "Value");
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(new Label { Text = "Name", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(nameText);
            bar.Controls.Add(new Label { Text = "Group", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(groupText);
            var runButton = new Button { Text = "Run" };
            // Any exception from Run, including one from the query itself, is shown in an error
            // dialog instead of leaving the click handler.
            runButton.Click += delegate
            {
                try
                {
                    Run();
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            };
            bar.Controls.Add(runButton);
            var saveButton = new Button { Text = "Save" };
            saveButton.Click += delegate { Save(); };
            bar.Controls.Add(saveButton);

            var top = new Panel { Dock = DockStyle.Fill };
            top.Controls.Add(scriptText);
            top.Controls.Add(parameterGrid);
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(top);
            split.Panel2.Controls.Add(resultGrid);
            // WinForms docks the last added control first, so the bar, added after the split,
            // takes the top strip and the split fills what remains. The same order in the top
            // panel lets the right-docked parameter grid claim its width before the script box
            // fills the rest.
            Controls.Add(split);
            Controls.Add(bar);
            // Only edits to the script mark the editor dirty; name, group and parameter changes
            // reach the tool on the next UpdateTool.
            scriptText.TextChanged += delegate { IsDirty = true; };
        }

        public DbTool Tool { get; private set; }

        // DbObject keeps Definition out of its XML: a tool is written and read with its SQL.
        private static readonly XmlSerializer ToolXml = NewToolXml();

        /// <summary>
        /// An empty XmlAttributes for DbObject.Definition replaces whatever XML attributes that
        /// member carries, so the script is serialized as a normal element. The serializer is built
        /// once and kept static because an XmlSerializer created with overrides is not cached by
        /// the framework and would generate a new assembly on each construction.
        /// </summary>
        private static XmlSerializer NewToolXml()
        {
            var overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(DbObject), "Definition", new XmlAttributes());
            return new XmlSerializer(typeof(DbTool), overrides);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var pitem = hint as ProjectItem;
            // The tool comes from the hint itself, then from the project item's Data, and
            // otherwise is a new empty DbTool, so a tool object is always set here.
            Tool = hint as DbTool ?? (pitem != null ? pitem.Data as DbTool : null) ?? new DbTool();
            // A tool read from the project comes with its XML, which holds the SQL.
            if (pitem != null && pitem.ItemStatus != ProjectItem.Status.New && pitem.DataAsStream != null && pitem.DataAsStream.Length > 0)
            {
                // The stream may have been read before, so it is rewound before deserializing; the
                // deserialized tool replaces whatever object was found in Data.
                pitem.DataAsStream.Position = 0;
                Tool = (DbTool)ToolXml.Deserialize(pitem.DataAsStream);
            }
            if (pitem != null)
            {
                ProjectItem = pitem;
                // Data is pointed at the live tool, so the project item and this editor share one
                // object.
                pitem.Data = Tool;
                if (DbProvider == null)
                    DbProvider = pitem.DbProvider;
            }
            InitShield = true;
            nameText.Text = Tool.Name;
            groupText.Text = Tool.ToolGroup;
            scriptText.Text = Tool.Definition;
            parameterGrid.Rows.Clear();
            foreach (var p in Tool.Parameters)
                parameterGrid.Rows.Add(p.ParameterName, p.Value);
            InitShield = false;
        }

        private void UpdateTool()
        {
            Tool.Name = nameText.Text;
            Tool.ToolGroup = groupText.Text;
            Tool.Definition = scriptText.Text;
            Tool.Parameters.Clear();
            foreach (DataGridViewRow row in parameterGrid.Rows)
            {
                // The grid's trailing new row and rows without a name are skipped; a row with a
                // name but no value is kept with a null Value.
                if (row.IsNewRow || row.Cells["Name"].Value == null)
                    continue;
                // Leading @ signs are stripped so names are stored bare and Run adds exactly one,
                // e.g. "@id" and "id" both become id and are sent as "@id".
                Tool.Parameters.Add(new DbParameterEx { ParameterName = row.Cells["Name"].Value.ToString().TrimStart('@'), Value = row.Cells["Value"].Value });
            }
        }

        /// <summary>
        /// Runs the script; each parameter of the tool is passed as @name.
        /// </summary>
        public DataSet Run()
        {
            UpdateTool();
            var dbParameters = new List<DbParameter>();
            foreach (var p in Tool.Parameters)
                dbParameters.Add(DbProvider.CreateParameter("@" + p.ParameterName, p.Value ?? DBNull.Value));
            var table = DbProvider.ExecuteQuery(null, Tool.Name, Tool.Definition, dbParameters.ToArray());
            var result = new DataSet(Tool.Name);
            // A DataTable can belong to only one DataSet, so the returned table is detached from
            // any set it came in before it is added to the result set named after the tool.
            if (table.DataSet != null)
                table.DataSet.Tables.Remove(table);
            result.Tables.Add(table);
            Tool.Result = result;
            resultGrid.DataSource = table;
            return result;
        }

        public override bool Save()
        {
            UpdateTool();
            // Without a project item or file service the fields are still copied into Tool, but
            // nothing is written and the call reports success.
            if (ProjectItem == null || fileSys == null)
                return true;
            // The XML goes to a memory stream, rewound so the file service reads it from the
            // start, and is set as Data only for the Save call; Data is then restored to the tool
            // object.
            var xml = new MemoryStream();
            ToolXml.Serialize(xml, Tool);
            xml.Position = 0;
            ProjectItem.Data = xml;
            string file = fileSys.Save<DbTool>(ProjectItem);
            ProjectItem.Data = Tool;
            IsDirty = false;
            // Success means the file service returned a non-empty file name; IsDirty is cleared
            // either way.
            return !string.IsNullOrEmpty(file);
        }
    }
}
