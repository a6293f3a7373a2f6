/*
 * Dialog that shows generated SQL for one table. The combo offers "Create" followed by the
 * SqlStatement names. Choosing one calls ShowStatement, which takes the CREATE text from the table
 * itself and the others from SqlCreatorFactory, and the Copy button puts the shown text on the
 * clipboard.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// "Script table as": the CREATE, SELECT, INSERT, UPDATE or DELETE statement of a table, from
    /// the table's definition and SqlCreatorFactory, to read or copy.
    /// </summary>
    public class TableSqlCodeDialog : Form
    {
        private readonly DbTable table;
        private readonly IMessageService ims;
        private readonly ComboBox statementCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly TextBox sqlText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new System.Drawing.Font("Courier New", 10f) };

        public TableSqlCodeDialog(DbTable dbTable, IMessageService ims)
        {
            table = dbTable;
            this.ims = ims;
            Text = "Script " + dbTable.Name;
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            statementCombo.Items.Add("Create");
            statementCombo.Items.AddRange(Enum.GetNames(typeof(SqlStatement)));
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(statementCombo);
            var copyButton = new Button { Text = "Copy" };
            copyButton.Click += delegate
            {
                // Clipboard.SetText throws on an empty string, so copying is skipped when no
                // statement is shown.
                if (sqlText.Text.Length > 0)
                    Clipboard.SetText(sqlText.Text);
            };
            bar.Controls.Add(copyButton);
            Controls.Add(sqlText);
            Controls.Add(bar);
            statementCombo.SelectedIndexChanged += delegate { ShowStatement(statementCombo.SelectedItem.ToString()); };
            // Setting the index after the handler is attached raises SelectedIndexChanged, so the
            // dialog opens showing the Create statement.
            statementCombo.SelectedIndex = 0;
        }

        public string Sql
        {
            get { return sqlText.Text; }
        }

        public void ShowStatement(string statement)
        {
            try
            {
                // Any other text is parsed as a SqlStatement name; on an error the dialog shows it
                // and the box keeps its previous text.
                sqlText.Text = statement == "Create"
                    ? table.GetCreateStatement(false)
                    : SqlCreatorFactory.GetTableSql(table.DbProvider, (SqlStatement)Enum.Parse(typeof(SqlStatement), statement), table);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
