using Cymevio.Common.Framework.Data;
using Cymevio.Database.Main.Data.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Main.UI.Settings
{
	public class GeneralSettingsEditor : UserControl
	{
		private GeneralSettings settings;

		private IContainer components;

		private CheckBox openLastProjectCheckBox;

		private RadioButton listViewRadioButton;

		private RadioButton largeIconViewRadioButton;

		private RadioButton detailsViewRadioButton;

		private GroupBox viewGroupBox;

		private Label titleLabel;

		private Label sqlPagingLabel;

		private DevComponents.Editors.IntegerInput sqlPagingCountInput;

		private Label sqlPagingCountLabel;

		private Label sqlPagingUnitLabel;

		private GroupBox sqlPagingGroupBox;

		private Label templateFolderLabel;

		private TextBox templateFolderTextBox;

		private DevComponents.DotNetBar.ButtonX browseTemplateFolderButton;

		private ComboBox sortingComboBox;

		private GroupBox sortingGroupBox;

		private GroupBox templateGroupBox;

		private GroupBox schemaGroupBox;

		private Label tablesToLoadLabel;

		private DevComponents.Editors.IntegerInput tablesToLoadInput;

		private void openLastProjectCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.settings.OpenLastProject = this.openLastProjectCheckBox.Checked;
		}

		private void listViewRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ExplorerSettings.ViewMode = View.List;
		}

		private void largeIconViewRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ExplorerSettings.ViewMode = View.LargeIcon;
		}

		private void detailsViewRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ExplorerSettings.ViewMode = View.Details;
		}

		private void EmptyHandler(object sender, EventArgs e)
		{
		}

		private void sqlPagingCountInput_ValueChanged(object sender, EventArgs e)
		{
			this.settings.SqlPagingCount = this.sqlPagingCountInput.Value;
		}

		private void EmptyHandler2(object sender, EventArgs e)
		{
		}

		private void browseTemplateFolderButton_Click(object sender, EventArgs e)
		{
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.templateFolderTextBox.Text = folderBrowserDialog.SelectedPath;
					this.settings.TemplateFolder = folderBrowserDialog.SelectedPath;
                }
            }
        }

		private void sortingComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.sortingComboBox.SelectedIndex == 0)
			{
				this.settings.ControlSorting = Sorting.None;
				return;
			}
			if (this.sortingComboBox.SelectedIndex == 1)
			{
				this.settings.ControlSorting = Sorting.Ascending;
				return;
			}
			this.settings.ControlSorting = Sorting.Descending;
		}

		private void browseCodeTemplateFolder_Click(object sender, EventArgs e)
		{
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.settings.CodeTemplateFolder = folderBrowserDialog.SelectedPath;
                }
            }
        }

		private void tablesToLoadInput_ValueChanged(object sender, EventArgs e)
		{
			this.settings.NumberOfTablesToLoadSchema = this.tablesToLoadInput.Value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			if (ProtectedStrings.IsReady(4))
			{
				this.openLastProjectCheckBox = new CheckBox();
				this.listViewRadioButton = new RadioButton();
				this.largeIconViewRadioButton = new RadioButton();
				this.detailsViewRadioButton = new RadioButton();
				this.viewGroupBox = new GroupBox();
				this.titleLabel = new Label();
				this.sqlPagingLabel = new Label();
				this.sqlPagingCountInput = new DevComponents.Editors.IntegerInput();
				this.sqlPagingCountLabel = new Label();
				this.sqlPagingUnitLabel = new Label();
				this.sqlPagingGroupBox = new GroupBox();
				this.templateFolderLabel = new Label();
				this.templateFolderTextBox = new TextBox();
				this.browseTemplateFolderButton = new DevComponents.DotNetBar.ButtonX();
				this.sortingComboBox = new ComboBox();
				this.sortingGroupBox = new GroupBox();
				this.templateGroupBox = new GroupBox();
				this.schemaGroupBox = new GroupBox();
				this.tablesToLoadLabel = new Label();
				this.tablesToLoadInput = new DevComponents.Editors.IntegerInput();
				this.viewGroupBox.SuspendLayout();
				((ISupportInitialize)this.sqlPagingCountInput).BeginInit();
				this.sqlPagingGroupBox.SuspendLayout();
				this.sortingGroupBox.SuspendLayout();
				this.templateGroupBox.SuspendLayout();
				this.schemaGroupBox.SuspendLayout();
				((ISupportInitialize)this.tablesToLoadInput).BeginInit();
				base.SuspendLayout();
				this.openLastProjectCheckBox.AutoSize = true;
				this.openLastProjectCheckBox.ForeColor = Color.Red;
				this.openLastProjectCheckBox.Location = new Point(15, 35);
				this.openLastProjectCheckBox.Name = ProtectedStrings.Get(0);
				this.openLastProjectCheckBox.Size = new Size(219, 17);
				this.openLastProjectCheckBox.TabIndex = 2;
				this.openLastProjectCheckBox.Text = ProtectedStrings.Get(30);
				this.openLastProjectCheckBox.UseVisualStyleBackColor = true;
				this.openLastProjectCheckBox.CheckedChanged += new EventHandler(this.openLastProjectCheckBox_CheckedChanged);
				this.listViewRadioButton.AutoSize = true;
				this.listViewRadioButton.Location = new Point(7, 20);
				this.listViewRadioButton.Name = ProtectedStrings.Get(118);
				this.listViewRadioButton.Size = new Size(67, 17);
				this.listViewRadioButton.TabIndex = 3;
				this.listViewRadioButton.TabStop = true;
				this.listViewRadioButton.Text = ProtectedStrings.Get(134);
				this.listViewRadioButton.UseVisualStyleBackColor = true;
				this.listViewRadioButton.CheckedChanged += new EventHandler(this.listViewRadioButton_CheckedChanged);
				this.largeIconViewRadioButton.AutoSize = true;
				this.largeIconViewRadioButton.Location = new Point(97, 19);
				this.largeIconViewRadioButton.Name = ProtectedStrings.Get(156);
				this.largeIconViewRadioButton.Size = new Size(78, 17);
				this.largeIconViewRadioButton.TabIndex = 4;
				this.largeIconViewRadioButton.TabStop = true;
				this.largeIconViewRadioButton.Text = ProtectedStrings.Get(174);
				this.largeIconViewRadioButton.UseVisualStyleBackColor = true;
				this.largeIconViewRadioButton.CheckedChanged += new EventHandler(this.largeIconViewRadioButton_CheckedChanged);
				this.detailsViewRadioButton.AutoSize = true;
				this.detailsViewRadioButton.Location = new Point(181, 20);
				this.detailsViewRadioButton.Name = ProtectedStrings.Get(198);
				this.detailsViewRadioButton.Size = new Size(78, 17);
				this.detailsViewRadioButton.TabIndex = 5;
				this.detailsViewRadioButton.TabStop = true;
				this.detailsViewRadioButton.Text = ProtectedStrings.Get(218);
				this.detailsViewRadioButton.UseVisualStyleBackColor = true;
				this.detailsViewRadioButton.CheckedChanged += new EventHandler(this.detailsViewRadioButton_CheckedChanged);
				this.viewGroupBox.Controls.Add(this.listViewRadioButton);
				this.viewGroupBox.Controls.Add(this.detailsViewRadioButton);
				this.viewGroupBox.Controls.Add(this.largeIconViewRadioButton);
				this.viewGroupBox.Location = new Point(6, 67);
				this.viewGroupBox.Name = ProtectedStrings.Get(244);
				this.viewGroupBox.Size = new Size(441, 43);
				this.viewGroupBox.TabIndex = 6;
				this.viewGroupBox.TabStop = false;
				this.viewGroupBox.Text = ProtectedStrings.Get(266);
				this.titleLabel.Font = new Font(ProtectedStrings.Get(320), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
				this.titleLabel.ForeColor = SystemColors.ActiveCaption;
				this.titleLabel.Location = new Point(3, 9);
				this.titleLabel.Name = ProtectedStrings.Get(364);
				this.titleLabel.Size = new Size(444, 23);
				this.titleLabel.TabIndex = 8;
				this.titleLabel.Text = ProtectedStrings.Get(380);
				this.sqlPagingLabel.AutoSize = true;
				this.sqlPagingLabel.Location = new Point(8, 27);
				this.sqlPagingLabel.Name = ProtectedStrings.Get(438);
				this.sqlPagingLabel.Size = new Size(105, 13);
				this.sqlPagingLabel.TabIndex = 10;
				this.sqlPagingLabel.Text = ProtectedStrings.Get(454);
				this.sqlPagingCountInput.BackgroundStyle.Class = ProtectedStrings.Get(494);
				this.sqlPagingCountInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
				this.sqlPagingCountInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
				this.sqlPagingCountInput.Location = new Point(161, 24);
				this.sqlPagingCountInput.Name = ProtectedStrings.Get(544);
				this.sqlPagingCountInput.ShowUpDown = true;
				this.sqlPagingCountInput.Size = new Size(80, 20);
				this.sqlPagingCountInput.TabIndex = 13;
				this.sqlPagingCountInput.ValueChanged += new EventHandler(this.sqlPagingCountInput_ValueChanged);
				this.sqlPagingCountLabel.AutoSize = true;
				this.sqlPagingCountLabel.Location = new Point(120, 28);
				this.sqlPagingCountLabel.Name = ProtectedStrings.Get(574);
				this.sqlPagingCountLabel.Size = new Size(37, 13);
				this.sqlPagingCountLabel.TabIndex = 14;
				this.sqlPagingCountLabel.Text = ProtectedStrings.Get(590);
				this.sqlPagingUnitLabel.AutoSize = true;
				this.sqlPagingUnitLabel.Location = new Point(253, 27);
				this.sqlPagingUnitLabel.Name = ProtectedStrings.Get(604);
				this.sqlPagingUnitLabel.Size = new Size(87, 13);
				this.sqlPagingUnitLabel.TabIndex = 15;
				this.sqlPagingUnitLabel.Text = ProtectedStrings.Get(620);
				this.sqlPagingGroupBox.Controls.Add(this.sqlPagingLabel);
				this.sqlPagingGroupBox.Controls.Add(this.sqlPagingUnitLabel);
				this.sqlPagingGroupBox.Controls.Add(this.sqlPagingCountInput);
				this.sqlPagingGroupBox.Controls.Add(this.sqlPagingCountLabel);
				this.sqlPagingGroupBox.Location = new Point(6, 174);
				this.sqlPagingGroupBox.Name = ProtectedStrings.Get(656);
				this.sqlPagingGroupBox.Size = new Size(441, 54);
				this.sqlPagingGroupBox.TabIndex = 16;
				this.sqlPagingGroupBox.TabStop = false;
				this.sqlPagingGroupBox.Text = ProtectedStrings.Get(678);
				this.templateFolderLabel.AutoSize = true;
				this.templateFolderLabel.Location = new Point(6, 22);
				this.templateFolderLabel.Name = ProtectedStrings.Get(724);
				this.templateFolderLabel.Size = new Size(89, 13);
				this.templateFolderLabel.TabIndex = 17;
				this.templateFolderLabel.Text = ProtectedStrings.Get(748);
				this.templateFolderTextBox.Location = new Point(101, 19);
				this.templateFolderTextBox.Name = ProtectedStrings.Get(786);
				this.templateFolderTextBox.Size = new Size(241, 20);
				this.templateFolderTextBox.TabIndex = 18;
				this.browseTemplateFolderButton.AccessibleRole = AccessibleRole.PushButton;
				this.browseTemplateFolderButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
				this.browseTemplateFolderButton.Location = new Point(348, 16);
				this.browseTemplateFolderButton.Name = ProtectedStrings.Get(828);
				this.browseTemplateFolderButton.Size = new Size(75, 23);
				this.browseTemplateFolderButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
				this.browseTemplateFolderButton.TabIndex = 19;
				this.browseTemplateFolderButton.Text = ProtectedStrings.Get(844);
				this.browseTemplateFolderButton.Click += new EventHandler(this.browseTemplateFolderButton_Click);
				this.sortingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				this.sortingComboBox.FormattingEnabled = true;
				ComboBox.ObjectCollection sortingItems = this.sortingComboBox.Items;
				object[] sortingNames = new object[3];
				sortingNames[0] = ProtectedStrings.Get(866);
				sortingNames[1] = ProtectedStrings.Get(888);
				sortingNames[2] = ProtectedStrings.Get(912);
				sortingItems.AddRange(sortingNames);
				this.sortingComboBox.Location = new Point(17, 21);
				this.sortingComboBox.Name = ProtectedStrings.Get(924);
				this.sortingComboBox.Size = new Size(141, 21);
				this.sortingComboBox.TabIndex = 20;
				this.sortingComboBox.SelectedIndexChanged += new EventHandler(this.sortingComboBox_SelectedIndexChanged);
				this.sortingGroupBox.Controls.Add(this.sortingComboBox);
				this.sortingGroupBox.Location = new Point(6, 116);
				this.sortingGroupBox.Name = ProtectedStrings.Get(946);
				this.sortingGroupBox.Size = new Size(441, 52);
				this.sortingGroupBox.TabIndex = 21;
				this.sortingGroupBox.TabStop = false;
				this.sortingGroupBox.Text = ProtectedStrings.Get(968);
				this.templateGroupBox.Controls.Add(this.templateFolderTextBox);
				this.templateGroupBox.Controls.Add(this.templateFolderLabel);
				this.templateGroupBox.Controls.Add(this.browseTemplateFolderButton);
				this.templateGroupBox.Location = new Point(6, 234);
				this.templateGroupBox.Name = ProtectedStrings.Get(1016);
				this.templateGroupBox.Size = new Size(444, 50);
				this.templateGroupBox.TabIndex = 22;
				this.templateGroupBox.TabStop = false;
				this.templateGroupBox.Text = ProtectedStrings.Get(1038);
				this.schemaGroupBox.Controls.Add(this.tablesToLoadLabel);
				this.schemaGroupBox.Controls.Add(this.tablesToLoadInput);
				this.schemaGroupBox.Location = new Point(6, 290);
				this.schemaGroupBox.Name = ProtectedStrings.Get(1100);
				this.schemaGroupBox.Size = new Size(441, 54);
				this.schemaGroupBox.TabIndex = 23;
				this.schemaGroupBox.TabStop = false;
				this.schemaGroupBox.Text = ProtectedStrings.Get(1122);
				this.tablesToLoadLabel.AutoSize = true;
				this.tablesToLoadLabel.Location = new Point(8, 27);
				this.tablesToLoadLabel.Name = ProtectedStrings.Get(1210);
				this.tablesToLoadLabel.Size = new Size(94, 13);
				this.tablesToLoadLabel.TabIndex = 10;
				this.tablesToLoadLabel.Text = ProtectedStrings.Get(1226);
				this.tablesToLoadInput.BackgroundStyle.Class = ProtectedStrings.Get(1264);
				this.tablesToLoadInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
				this.tablesToLoadInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
				this.tablesToLoadInput.Location = new Point(161, 24);
				this.tablesToLoadInput.Name = ProtectedStrings.Get(1314);
				this.tablesToLoadInput.ShowUpDown = true;
				this.tablesToLoadInput.Size = new Size(98, 20);
				this.tablesToLoadInput.TabIndex = 13;
				this.tablesToLoadInput.ValueChanged += new EventHandler(this.tablesToLoadInput_ValueChanged);
				this.AutoScaleDimensions = new SizeF(6f, 13f);
				this.AutoScaleMode = AutoScaleMode.Font;
				this.BackColor = SystemColors.Window;
				this.Controls.Add(this.schemaGroupBox);
				this.Controls.Add(this.templateGroupBox);
				this.Controls.Add(this.sortingGroupBox);
				this.Controls.Add(this.sqlPagingGroupBox);
				this.Controls.Add(this.titleLabel);
				this.Controls.Add(this.viewGroupBox);
				this.Controls.Add(this.openLastProjectCheckBox);
				this.Name = ProtectedStrings.Get(1344);
				this.Size = new Size(450, 350);
				this.viewGroupBox.ResumeLayout(false);
				this.viewGroupBox.PerformLayout();
				((ISupportInitialize)this.sqlPagingCountInput).EndInit();
				this.sqlPagingGroupBox.ResumeLayout(false);
				this.sqlPagingGroupBox.PerformLayout();
				this.sortingGroupBox.ResumeLayout(false);
				this.templateGroupBox.ResumeLayout(false);
				this.templateGroupBox.PerformLayout();
				this.schemaGroupBox.ResumeLayout(false);
				this.schemaGroupBox.PerformLayout();
				((ISupportInitialize)this.tablesToLoadInput).EndInit();
				base.ResumeLayout(false);
				base.PerformLayout();
			}
		}
	}
}
