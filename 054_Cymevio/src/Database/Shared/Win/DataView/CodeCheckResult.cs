/*
 * Shows code-check messages in a read-only WinForms grid with icon, command, description and
 * location columns. AddQueryResult copies each row's Type, Code, Description and Location values
 * from a DataTable into AddLog, which builds one grid row for each message with an icon and text
 * color that depend on its type.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class CodeCheckResult : UserControl
    {
        private IContainer components;

        public CodeCheckResult()
        {
            InitializeComponent();

            // Clearing DataSource keeps the grid unbound, because a data-bound DataGridView throws
            // InvalidOperationException on Rows.Add.
            logView.DataSource = null;
        }

        public void AddQueryResult(System.Data.DataTable table,
                           string title,
                           Image tabimg,
                           bool select,
                           bool autoSizeColumn)
        {
            // Each row must have columns named Type, Code, Description and Location; a missing
            // column makes the row indexer throw.
            foreach (System.Data.DataRow rowItem in table.Rows)
            {
                AddLog(rowItem["Type"].ToString(),
                    rowItem["Code"].ToString(),
                    rowItem["Description"].ToString(),
                    rowItem["Location"].ToString());
            }
        }

        public void AddLog(string type, string cmd, string msg, string location)
        {
            var color = Color.Black;
            Image img = null;
            // A type not listed here, including a difference only in letter case, gets no icon and
            // black text.
            switch (type)
            {
                case "Success":
                    img = Images.Ok;
                    color = Color.Black;
                    break;
                case "Info":
                    img = Images.info16;
                    color = Color.Green;
                    break;
                case "Summary":
                    img = Images.info16;
                    color = Color.Green;
                    break;
                case "Error":
                    img = Images.error16;
                    color = Color.Red;
                    break;
                case "Warning":
                    img = Images.Warning16;
                    color = Color.Orange;
                    break;
            }

            // Cells are added in the same order as the grid columns set up in InitializeComponent:
            // icon, command, description, location.
            var row = new DataGridViewRow();
            var imgCell = new DataGridViewImageCell();
            imgCell.Value = img;
            row.Cells.Add(imgCell);

            var commandCell = new DataGridViewTextBoxCell();
            commandCell.Value = cmd;
            row.Cells.Add(commandCell);
            // cmd and msg must not be null, because the tooltips are built with Value.ToString().
            commandCell.ToolTipText = commandCell.Value.ToString();

            var msgCell = new DataGridViewTextBoxCell();
            msgCell.Value = msg;
            row.Cells.Add(msgCell);

            // The type's color applies to every cell in the row through the row's default style.
            row.DefaultCellStyle.ForeColor = color;
            msgCell.ToolTipText = msgCell.Value.ToString();

            var locationCell = new DataGridViewTextBoxCell();
            locationCell.Value = location;
            row.Cells.Add(locationCell);

            logView.Rows.Add(row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            logView = new DevComponents.DotNetBar.Controls.DataGridViewX();
            Type = new System.Windows.Forms.DataGridViewImageColumn();
            Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(logView)).BeginInit();
            this.SuspendLayout();
            // 
            // logView
            // 
            logView.AllowUserToAddRows = false;
            logView.AllowUserToDeleteRows = false;
            logView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            logView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            logView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            logView.Columns.AddRange(new DataGridViewColumn[] { Type, Code, Description, Location });
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            logView.DefaultCellStyle = dataGridViewCellStyle2;
            logView.Dock = System.Windows.Forms.DockStyle.Fill;
            logView.EnableHeadersVisualStyles = false;
            logView.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            logView.Location = new System.Drawing.Point(0, 0);
            logView.Name = "logView";
            logView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            logView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            logView.RowHeadersVisible = false;
            logView.Size = new System.Drawing.Size(1144, 351);
            logView.TabIndex = 2;
            // 
            // Type
            // 
            Type.HeaderText = "";
            Type.Name = "Type";
            Type.ReadOnly = true;
            Type.Width = 24;
            // 
            // Code
            // 
            Code.HeaderText = "Command";
            Code.Name = "Code";
            Code.ReadOnly = true;
            Code.Width = 400;
            // 
            // Description
            // 
            Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            Description.FillWeight = 200F;
            Description.HeaderText = "Description";
            Description.Name = "Description";
            Description.ReadOnly = true;
            // 
            // Location
            // 
            Location.HeaderText = "Location";
            Location.Name = "Location";
            Location.ReadOnly = true;
            // 
            // CodeCheckResult
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(logView);
            Name = "CodeCheckResult";
            Size = new System.Drawing.Size(1144, 351);
            ((System.ComponentModel.ISupportInitialize)(logView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Unbound grid that AddLog fills; its four columns below are added in the order Type,
        /// Code, Description, Location.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX logView;
        private DataGridViewImageColumn Type;
        private DataGridViewTextBoxColumn Code;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn Location;
    }
}
