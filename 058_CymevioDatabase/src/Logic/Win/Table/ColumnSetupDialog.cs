/*
 * Adds or edits one column of a table. Init fills the controls from an existing ColumnData and the
 * provider's supported type names. The Apply button builds a new ColumnData from the controls and
 * hands it to TableManager. The constructor only stores the provider, message service and table
 * manager, so Init must run before the dialog is shown, because Apply relies on the table and
 * column Init sets. In edit mode the old and new column go to AlterColumnData; otherwise the new
 * one goes to AddColumnData. Only on success does the public colData field take the new value and
 * the dialog return OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Windows;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Win.Table;

/// <summary>
/// Dialog for adding or editing a table column.
/// </summary>
public class ColumnSetupDialog : System.Windows.Forms.Form
{
    private IContainer components;
    private ButtonX btnOK;
    private ButtonX btnCancel;
    private Label label2;
    private Label label3;
    private Label label4;
    private TextBox tbColName;
    private ComboBox comboxColType;
    private CheckBox cboxAllowNull;
    private CheckBox cboxPK;
    private Label label1;
    private Label label5;
    private SingleLine singleLine1;
    private TextBox tbDefaultValue;
    private Label label6;

    private IMessageService ims = null;
    private DatabaseProvider provider = null;
    /// <summary>
    /// Holds the column passed to Init and, after a successful Apply, the new column that the
    /// caller can read.
    /// </summary>
    public ColumnData colData;
    private TableManager tableManager = null;
    /// <summary>
    /// Set by Init; chooses between AlterColumnData and AddColumnData in Apply.
    /// </summary>
    private bool editColumn = false;
    private TableData tableData = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public ColumnSetupDialog(DatabaseProvider provider,
        IMessageService ims,
        TableManager tableManager)
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        this.ims = ims;
        this.provider = provider;
        this.tableManager = tableManager;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.btnOK = new ButtonX();
        this.btnCancel = new ButtonX();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.tbColName = new TextBox();
        this.comboxColType = new ComboBox();
        this.cboxAllowNull = new CheckBox();
        this.cboxPK = new CheckBox();
        this.label1 = new Label();
        this.label5 = new Label();
        this.singleLine1 = new SingleLine();
        this.tbDefaultValue = new TextBox();
        this.label6 = new Label();
        this.SuspendLayout();
        // 
        // btnOK
        // 
        this.btnOK.AccessibleRole = AccessibleRole.PushButton;
        this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
        this.btnOK.Location = new Point(304, 263);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new Size(92, 26);
        this.btnOK.Style = eDotNetBarStyle.StyleManagerControlled;
        this.btnOK.TabIndex = 4;
        this.btnOK.Text = "Apply";
        this.btnOK.Click += new EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
        this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
        this.btnCancel.Location = new Point(402, 263);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(99, 26);
        this.btnCancel.Style = eDotNetBarStyle.StyleManagerControlled;
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(12, 59);
        this.label2.Name = "label2";
        this.label2.Size = new Size(76, 13);
        this.label2.TabIndex = 3;
        this.label2.Text = "Column Name:";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(12, 98);
        this.label3.Name = "label3";
        this.label3.Size = new Size(72, 13);
        this.label3.TabIndex = 4;
        this.label3.Text = "Column Type:";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(35, 135);
        this.label4.Name = "label4";
        this.label4.Size = new Size(0, 13);
        this.label4.TabIndex = 5;
        // 
        // tbColName
        // 
        this.tbColName.Location = new Point(108, 56);
        this.tbColName.Name = "tbColName";
        this.tbColName.Size = new Size(276, 20);
        this.tbColName.TabIndex = 1;
        // 
        // comboxColType
        // 
        this.comboxColType.FormattingEnabled = true;
        this.comboxColType.Location = new Point(108, 95);
        this.comboxColType.Name = "comboxColType";
        this.comboxColType.Size = new Size(276, 21);
        this.comboxColType.TabIndex = 2;
        // 
        // cboxAllowNull
        // 
        this.cboxAllowNull.AutoSize = true;
        this.cboxAllowNull.Location = new Point(108, 135);
        this.cboxAllowNull.Name = "cboxAllowNull";
        this.cboxAllowNull.Size = new Size(161, 17);
        this.cboxAllowNull.TabIndex = 3;
        this.cboxAllowNull.Text = "Allows NULL (Empty) Value?";
        this.cboxAllowNull.UseVisualStyleBackColor = true;
        // 
        // cboxPK
        // 
        this.cboxPK.AutoSize = true;
        this.cboxPK.Location = new Point(108, 21);
        this.cboxPK.Name = "cboxPK";
        this.cboxPK.Size = new Size(98, 17);
        this.cboxPK.TabIndex = 0;
        this.cboxPK.Text = "Is Primary Key?";
        this.cboxPK.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(12, 25);
        this.label1.Name = "label1";
        this.label1.Size = new Size(65, 13);
        this.label1.TabIndex = 12;
        this.label1.Text = "Primary Key:";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(12, 136);
        this.label5.Name = "label5";
        this.label5.Size = new Size(68, 13);
        this.label5.TabIndex = 13;
        this.label5.Text = "NULL Value:";
        // 
        // singleLine1
        // 
        this.singleLine1.Location = new Point(3, 249);
        this.singleLine1.Name = "singleLine1";
        this.singleLine1.Size = new Size(498, 11);
        this.singleLine1.TabIndex = 14;
        // 
        // tbDefaultValue
        // 
        this.tbDefaultValue.Location = new Point(108, 167);
        this.tbDefaultValue.Name = "tbDefaultValue";
        this.tbDefaultValue.Size = new Size(276, 20);
        this.tbDefaultValue.TabIndex = 15;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(12, 170);
        this.label6.Name = "label6";
        this.label6.Size = new Size(74, 13);
        this.label6.TabIndex = 16;
        this.label6.Text = "Default Value:";
        // 
        // ColumnSetupDialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(513, 298);
        this.Controls.Add(this.tbDefaultValue);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.singleLine1);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.cboxPK);
        this.Controls.Add(this.cboxAllowNull);
        this.Controls.Add(this.comboxColType);
        this.Controls.Add(this.tbColName);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ColumnSetupDialog";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Column Setup";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    public void Init(TableData tableData, ColumnData colData, bool editColumn)
    {
        this.Text = this.Text + ":" + tableData.Name;
        this.editColumn = editColumn;

        this.colData = colData;
        this.tableData = tableData;

        cboxPK.Checked = colData.IsPrimaryKey;
        // The primary-key box can only be changed when adding a column.
        cboxPK.Enabled = !editColumn;
        cboxAllowNull.Checked = colData.AllowDBNull;
        tbDefaultValue.Text = colData.DefaultValue;

        this.tbColName.Text = colData.Name;

        // drop type combo
        int foundIndex = -1;
        int equalIndex = 0;
        var propertyTypes = provider.GetSupportedTypes();

        // foundIndex ends at the last supported type that matches the column type ignoring case,
        // and equalIndex ends at the number of supported types.
        foreach (string type in propertyTypes)
        {
            comboxColType.Items.Add(type);
            if (colData.ColumnTypeName.Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                foundIndex = equalIndex;
            }
            equalIndex++;
        }

        // if the data type is not found, add it to the combobox
        if (foundIndex != -1)
        {
            this.comboxColType.SelectedIndex = foundIndex;
        }
        else
        {
            // An unsupported type name is appended and selected; with supported types "int" and
            // "text" and column type "VARCHAR", it lands at index 2, which is equalIndex.
            comboxColType.Items.Add(colData.ColumnTypeName);
            this.comboxColType.SelectedIndex = equalIndex;
        }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        if (tbColName.Text.Length == 0)
        {
            ims.ShowErrorDialog("Column name could not be empty.");
            return;
        }
        else if (comboxColType.Text == null || comboxColType.Text.Length == 0)
        {
            ims.ShowErrorDialog("Column type could not be empty.");
            return;
        }

        ColumnData newColData = new ColumnData();
        newColData.Name = tbColName.Text;
        // The combo box text is used, so a type name typed in rather than picked from the list is
        // accepted.
        newColData.ColumnTypeName = comboxColType.Text;
        newColData.IsPrimaryKey = cboxPK.Checked;
        newColData.AllowDBNull = cboxAllowNull.Checked;
        newColData.DefaultValue = tbDefaultValue.Text;

        if (editColumn)
        {
            // The original column is passed alongside the new one; on failure the method returns
            // and the dialog stays open with its inputs.
            bool res = tableManager.AlterColumnData(tableData, colData, newColData);
            if (!res)
            {
                return;
            }

            colData = newColData;
            ims.ShowInfoDialog("Column '" + colData.Name + "' successfully changed.");
        }
        else
        {

            bool res = tableManager.AddColumnData(tableData, newColData);
            if (!res)
            {
                return;
            }

            colData = newColData;
            ims.ShowInfoDialog("Column '" + colData.Name + "' successfully added.");
        }

        // Setting DialogResult on the modal dialog closes it with OK; the validation and failure
        // paths above never get here.
        DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }
}
