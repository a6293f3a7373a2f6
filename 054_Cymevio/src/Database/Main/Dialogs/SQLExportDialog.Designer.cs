using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Cymevio.Database.Main.Dialogs
{
	public class SQLExportDialog : DevComponents.DotNetBar.OfficeForm, Common.Framework.Services.IProgressService
	{
		private readonly EventHandler idleHandler;
		private readonly Common.Framework.Services.IMessageService ims;
		private readonly Database.Provider.DatabaseProvider provider;
		private readonly Enterprise.Settings.SqlExportSettings settings;
		private Common.Framework.Dialogs.ProgressBarDialog pbar;
		private readonly Logic.Export.ScriptExportManager exportManager;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panelEx1;
		private System.Windows.Forms.GroupBox			groupBox2;
		private System.Windows.Forms.ComboBox			cbEncoding;
		private DevComponents.DotNetBar.Controls.TextBoxX	tbFileName;
		private DevComponents.DotNetBar.ButtonX			btnBrowse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbTableIfNecessary;
		private System.Windows.Forms.RadioButton rbFirstDropTable;
		private System.Windows.Forms.RadioButton rbCreateTable;
		private System.Windows.Forms.CheckBox cbTableStructure;
		private System.Windows.Forms.CheckBox cbExportData;
		private System.Windows.Forms.CheckBox cbDbStructure;
		private DevComponents.DotNetBar.Wizard wizard1;
		private DevComponents.DotNetBar.WizardPage wizardPage1;
		private DevComponents.DotNetBar.WizardPage wizardPage2;
		private System.Windows.Forms.Label lbTableExample;
		private System.Windows.Forms.ImageList imageList1;
		private Common.Utility.Controls.DataSourceListView dsItemsList;

		public void Cancel()
		{
#pragma warning disable ERP022
			exportManager.CancelExport();
#pragma warning restore ERP022
		}

		private Data.Settings.SqlExportOptions.ExportContent GetExportType()
		{
			if (cbExportData.Checked && cbTableStructure.Checked)
				return Data.Settings.SqlExportOptions.ExportContent.DataAndTable;
			else if (cbExportData.Checked)
				return Data.Settings.SqlExportOptions.ExportContent.DataOnly;
			else if (cbTableStructure.Checked)
				return Data.Settings.SqlExportOptions.ExportContent.TableOnly;

			return Data.Settings.SqlExportOptions.ExportContent.TableOnly;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			string text = Common.Gui.GuiUtil.SaveFile(this, "sql", "SQL File (*.sql)|*.sql|All files (*.*)|*.*");
			if (text.Length > 0)
			{
				this.tbFileName.Text = text;
			}
		}

		private void GetEncoding()
		{
			exportOptions.ExportEncoding = Common.Text.EncodingUtility.GetEncoding(cbEncoding.SelectedIndex);
		}

		private void cbData_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.ExportData = cbExportData.Checked;
		}

		private void cbStructure_CheckedChanged(object sender, System.EventArgs e)
		{
			rbCreateTable.Enabled = cbTableStructure.Checked;
			rbFirstDropTable.Enabled = cbTableStructure.Checked;
			rbTableIfNecessary.Enabled = cbTableStructure.Checked;

			this.rbCreateTable.Checked = cbTableStructure.Checked;

			exportOptions.ExportTableStructure = cbTableStructure.Checked;
		}

		private void cbDbStructure_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.ExportDbStructure = cbDbStructure.Checked;
		}

		private void wizard1_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ExportSQL();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private readonly Data.Settings.SqlExportOptions exportOptions = new Data.Settings.SqlExportOptions();
		private Data.Settings.SqlExportOptions.ExportContent exportType = Data.Settings.SqlExportOptions.ExportContent.TableOnly;
		private bool	populateAll = true;
		private readonly Objects.DbObjectCollection<Objects.DbObject>	tableList = new Objects.DbObjectCollection<Objects.DbObject>();
		private readonly string					dbName = string.Empty;
		private string							filePath = string.Empty;

		public SQLExportDialog(Common.Framework.Services.IMessageService ims, Database.Provider.DatabaseProvider provider, Objects.DbObjectCollection<Objects.DbObject> tableList, Enterprise.Settings.SqlExportSettings settings, string ext)
		{
			InitializeComponent();

			this.ims = ims;
			this.provider = provider;
			this.settings = settings;
			this.tableList = tableList;
			this.dbName = provider.CurrentDatabase.Name;

			exportManager = new Logic.Export.ScriptExportManager(provider);
			exportManager.OnExportEvent += new Logic.Export.ScriptExportManager.ExportEventHandler(exportManager_OnExportEvent);
			exportManager.OnExportFinishedEvent += new Logic.Export.ScriptExportManager.ExportFinishedEventHandler(exportManager_OnExportFinishedEvent);

			this.cbExportData.Checked = true;

			Database.Provider.NoSqlProvider nosqlProvider = provider as Database.Provider.NoSqlProvider;
			if (nosqlProvider != null || provider.ProviderType == Database.Provider.ProviderType.MongoDb)
			{
				this.cbTableStructure.Enabled = false;
				this.cbDbStructure.Enabled = false;
				this.cbExportData.Enabled = false;
			}

			InitSettings(ext);
			PopulateItems();

			idleHandler = new EventHandler(Enabler);
			Application.Idle += idleHandler;
		}

		private void InitSettings(string ext)
		{
			foreach (string token in Common.Text.EncodingUtility.GetEncodingNames())
			{
				cbEncoding.Items.Add(token);
			}
			cbEncoding.SelectedIndex = settings.EncodingIndex;

			var name = provider.CurrentDatabaseName + "_Script";
			if (tableList != null && tableList.Count == 1)
			{
				this.tbFileName.Text = Common.IO.FileUtility.GetFilePath(settings.LastUsedPath, tableList[0].Name, name, ext);
			}
			else
			{
				this.tbFileName.Text = Common.IO.FileUtility.GetFilePath(settings.LastUsedPath, dbName, name, ext);
			}

			cbTableStructure.Checked = settings.ExportTableStructure;
			cbDbStructure.Checked = settings.ExportDbStructure;
			cbExportData.Checked = true;
			rbCreateTable.Checked = settings.CreateTable;
			rbTableIfNecessary.Checked = settings.CreateTableIfNecessary;
			rbFirstDropTable.Checked = settings.FirstDropTable;
			this.rbCreateTable.Enabled = settings.ExportTableStructure;
			this.rbTableIfNecessary.Enabled = settings.ExportTableStructure;
			this.rbFirstDropTable.Enabled = settings.ExportTableStructure;
		}

		private void Enabler(object sender, EventArgs e)
		{
		}

		private void Initialize(string dbName)
		{
		}

		private void PopulateItems()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				dsItemsList.CheckItemsOnInit = true;

				if (tableList == null || tableList.Count == 0)
				{
					Objects.DbObjectCollection<Objects.DbObjectCategory> schemaObjects = provider.GetSchemaObjects();
					foreach (Objects.DbObjectCategory categoryType in schemaObjects)
					{
						if (categoryType.DbObjectType != Objects.DbObjectType.TableIndex && categoryType.DbObjectType != Objects.DbObjectType.PrimaryKey)
						{
							provider.GetDbObjects(categoryType, provider.CurrentDatabase, false);
							dsItemsList.PopulateItems(provider.CurrentDatabase[categoryType.DbObjectType]);
						}
					}
					return;
				}

				dsItemsList.PopulateItems(tableList);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		public static void Show(
			System.Windows.Forms.Form parent,
			Database.Provider.DatabaseProvider dialect,
			Common.Framework.Services.IMessageService ims,
			Enterprise.Settings.SqlExportSettings settings,
			string ext)
		{
			using (var dlg = new SQLExportDialog(ims, dialect, null, settings, ext))
				dlg.ShowDialog(parent);
		}

		private void SQLExportDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Application.Idle -= idleHandler;
			this.SetSettings();
		}

		public void SetSettings()
		{
			settings.ExportTableStructure = cbTableStructure.Checked;
			settings.ExportDbStructure = cbDbStructure.Checked;
			settings.ExportData = this.cbExportData.Checked;
			settings.CreateTable = this.rbCreateTable.Checked;
			settings.CreateTableIfNecessary = this.rbTableIfNecessary.Checked;
			settings.FirstDropTable = this.rbFirstDropTable.Checked;

			if (tbFileName.Text.Length > 0)
			{
				settings.LastUsedPath = System.IO.Path.GetDirectoryName(tbFileName.Text);
			}

			settings.EncodingIndex = cbEncoding.SelectedIndex;
		}

		private void brnExport_Click(object sender, System.EventArgs e)
		{
			ExportSQL();
		}

		private void ExportSQL()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			filePath = this.tbFileName.Text;
			if (filePath.Length == 0)
			{
				ims.ShowErrorDialog("Please browse a file name to export");
				return;
			}

			if (System.IO.File.Exists(filePath))
			{
				var d = ims.ShowQuestionDialog("The file already exists. Overwrite file " + filePath + "?");
					
				if (d == System.Windows.Forms.DialogResult.No)
				{
					return;
				}
				else
				{
					try
					{
						System.IO.File.Delete(filePath);
					}
					catch (Exception exc)
					{
						ims.ShowErrorDialog(exc);
						return;						
					}
				}

			}

			var list = this.dsItemsList.GetCheckedItems<Objects.DbObject>();

			exportOptions.FilePath = this.tbFileName.Text;
			GetEncoding();
			exportType = GetExportType();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			pbar = new Common.Framework.Dialogs.ProgressBarDialog("SQL Export", this);
			DoWork(dbName, list, exportOptions);
			pbar.ShowDialog(this);
		}

		private void DoWork(string dbName, List<Database.Objects.DbObject> list, Database.Data.Settings.SqlExportOptions options)
		{
			exportManager.ExportAsSql(dbName, list, options);
		}

		private void exportManager_OnExportFinishedEvent(object source, string msg, Exception exp)
		{
			var finalMsg = exp != null
				? exp.Message + msg
				: msg;

			pbar.StepContinue(100, finalMsg);
			pbar?.EnableButtons(true, false);
		}

		private void exportManager_OnExportEvent(object sender, int step, string msg)
		{
			pbar.StepContinue(step, msg);
		}

		private void rbCreateTable_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.TableExportOptions = Database.Data.Settings.SqlExportOptions.TableOptions.OnlyCreate;
			lbTableExample.Text = "CREATE TABLE TEST ...";
		}

		private void rbFirstDropTable_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.TableExportOptions = Database.Data.Settings.SqlExportOptions.TableOptions.FirstDrop;
			lbTableExample.Text = "CREATE TABLE IF NOT EXISTS TEST ...";
		}

		private void rbIfNecessary_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.TableExportOptions = Database.Data.Settings.SqlExportOptions.TableOptions.CreateIfNecessary;
			lbTableExample.Text =  "DROP TABLE IF EXISTS TEST;\n CREATE TABLE TEST ...";
		}

		private void rbCreateDb_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.DbExportOptions = Database.Data.Settings.SqlExportOptions.DbOptions.OnlyCreate;
		}

		private void rbFirstDropDb_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.DbExportOptions = Database.Data.Settings.SqlExportOptions.DbOptions.FirstDrop;
		}

		private void rbIfNecessaryDb_CheckedChanged(object sender, System.EventArgs e)
		{
			exportOptions.DbExportOptions = Database.Data.Settings.SqlExportOptions.DbOptions.CreateIfNecessary;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLExportDialog));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelEx1 = new System.Windows.Forms.Panel();
			this.tbFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
			this.cbDbStructure = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbTableExample = new System.Windows.Forms.Label();
			this.rbTableIfNecessary = new System.Windows.Forms.RadioButton();
			this.rbFirstDropTable = new System.Windows.Forms.RadioButton();
			this.rbCreateTable = new System.Windows.Forms.RadioButton();
			this.cbExportData = new System.Windows.Forms.CheckBox();
			this.cbTableStructure = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbEncoding = new System.Windows.Forms.ComboBox();
			this.wizard1 = new DevComponents.DotNetBar.Wizard();
			this.wizardPage1 = new DevComponents.DotNetBar.WizardPage();
			this.dsItemsList = new Cymevio.Common.Utility.Controls.DataSourceListView();
			this.wizardPage2 = new DevComponents.DotNetBar.WizardPage();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.wizard1.SuspendLayout();
			this.wizardPage1.SuspendLayout();
			this.wizardPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "table16.gif");
			this.imageList1.Images.SetKeyName(1, "view16.gif");
			this.imageList1.Images.SetKeyName(2, "procedure16.gif");
			// 
			// panelEx1
			// 
			resources.ApplyResources(this.panelEx1, "panelEx1");
			this.panelEx1.Name = "panelEx1";
			// 
			// tbFileName
			// 
			// 
			// 
			// 
			this.tbFileName.Border.Class = "TextBoxBorder";
			this.tbFileName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			resources.ApplyResources(this.tbFileName, "tbFileName");
			this.tbFileName.BackColor = System.Drawing.Color.White;
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.WatermarkColor = System.Drawing.SystemColors.GradientActiveCaption;
			// 
			// btnBrowse
			// 
			this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// cbDbStructure
			// 
			resources.ApplyResources(this.cbDbStructure, "cbDbStructure");
			this.cbDbStructure.Name = "cbDbStructure";
			this.cbDbStructure.UseVisualStyleBackColor = true;
			this.cbDbStructure.CheckedChanged += new System.EventHandler(this.cbDbStructure_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lbTableExample);
			this.groupBox1.Controls.Add(this.rbTableIfNecessary);
			this.groupBox1.Controls.Add(this.rbFirstDropTable);
			this.groupBox1.Controls.Add(this.rbCreateTable);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// lbTableExample
			// 
			this.lbTableExample.ForeColor = System.Drawing.Color.DarkGreen;
			resources.ApplyResources(this.lbTableExample, "lbTableExample");
			this.lbTableExample.Name = "lbTableExample";
			// 
			// rbTableIfNecessary
			// 
			resources.ApplyResources(this.rbTableIfNecessary, "rbTableIfNecessary");
			this.rbTableIfNecessary.Name = "rbTableIfNecessary";
			this.rbTableIfNecessary.TabStop = true;
			this.rbTableIfNecessary.UseVisualStyleBackColor = true;
			this.rbTableIfNecessary.CheckedChanged += new System.EventHandler(this.rbIfNecessary_CheckedChanged);
			// 
			// rbFirstDropTable
			// 
			resources.ApplyResources(this.rbFirstDropTable, "rbFirstDropTable");
			this.rbFirstDropTable.Name = "rbFirstDropTable";
			this.rbFirstDropTable.TabStop = true;
			this.rbFirstDropTable.UseVisualStyleBackColor = true;
			this.rbFirstDropTable.CheckedChanged += new System.EventHandler(this.rbFirstDropTable_CheckedChanged);
			// 
			// rbCreateTable
			// 
			resources.ApplyResources(this.rbCreateTable, "rbCreateTable");
			this.rbCreateTable.Name = "rbCreateTable";
			this.rbCreateTable.TabStop = true;
			this.rbCreateTable.UseVisualStyleBackColor = true;
			this.rbCreateTable.CheckedChanged += new System.EventHandler(this.rbCreateTable_CheckedChanged);
			// 
			// cbExportData
			// 
			resources.ApplyResources(this.cbExportData, "cbExportData");
			this.cbExportData.Name = "cbExportData";
			this.cbExportData.UseVisualStyleBackColor = true;
			this.cbExportData.CheckedChanged += new System.EventHandler(this.cbData_CheckedChanged);
			// 
			// cbTableStructure
			// 
			resources.ApplyResources(this.cbTableStructure, "cbTableStructure");
			this.cbTableStructure.Name = "cbTableStructure";
			this.cbTableStructure.UseVisualStyleBackColor = true;
			this.cbTableStructure.CheckedChanged += new System.EventHandler(this.cbStructure_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbEncoding);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// cbEncoding
			// 
			this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEncoding.FormattingEnabled = true;
			resources.ApplyResources(this.cbEncoding, "cbEncoding");
			this.cbEncoding.Name = "cbEncoding";
			// 
			// wizard1
			// 
			resources.ApplyResources(this.wizard1, "wizard1");
			this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
			// 
			// 
			// 
			this.wizard1.FinishButtonTabIndex = 3;
			this.wizard1.FinishButtonWidth = 85;
			// 
			// 
			// 
			this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BackColorGradientAngle = 90;
			this.wizard1.FooterStyle.BorderBottomWidth = 1;
			this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BorderLeftWidth = 1;
			this.wizard1.FooterStyle.BorderRightWidth = 1;
			this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.wizard1.FooterStyle.BorderTopWidth = 1;
			this.wizard1.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			// 
			// 
			// 
			this.wizard1.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// 
			// 
			this.wizard1.HeaderDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizard1.HeaderDescriptionIndent = 16;
			this.wizard1.HeaderHeight = 40;
			this.wizard1.HeaderImageVisible = false;
			// 
			// 
			// 
			this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
			this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard1.HeaderStyle.BorderBottomWidth = 1;
			this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard1.HeaderStyle.BorderLeftWidth = 1;
			this.wizard1.HeaderStyle.BorderRightWidth = 1;
			this.wizard1.HeaderStyle.BorderTopWidth = 1;
			this.wizard1.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.wizard1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.wizard1.Name = "wizard1";
			this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage1,
            this.wizardPage2});
			this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
			// 
			// wizardPage1
			// 
			resources.ApplyResources(this.wizardPage1, "wizardPage1");
			this.wizardPage1.AntiAlias = false;
			// 
			// 
			// 
			this.wizardPage1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.wizardPage1.Controls.Add(this.dsItemsList);
			this.wizardPage1.Controls.Add(this.tbFileName);
			this.wizardPage1.Controls.Add(this.btnBrowse);
			this.wizardPage1.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.True;
			this.wizardPage1.Name = "wizardPage1";
			this.wizardPage1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPage1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPage1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// dsItemsList
			// 
			resources.ApplyResources(this.dsItemsList, "dsItemsList");
			this.dsItemsList.MultipleCheck = true;
			this.dsItemsList.Name = "dsItemsList";
			// 
			// wizardPage2
			// 
			resources.ApplyResources(this.wizardPage2, "wizardPage2");
			this.wizardPage2.AntiAlias = false;
			// 
			// 
			// 
			this.wizardPage2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.wizardPage2.Controls.Add(this.cbDbStructure);
			this.wizardPage2.Controls.Add(this.groupBox1);
			this.wizardPage2.Controls.Add(this.groupBox2);
			this.wizardPage2.Controls.Add(this.cbTableStructure);
			this.wizardPage2.Controls.Add(this.cbExportData);
			this.wizardPage2.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.True;
			this.wizardPage2.Name = "wizardPage2";
			this.wizardPage2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPage2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPage2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// SQLExportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.wizard1);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SQLExportDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SQLExportDialog_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.wizard1.ResumeLayout(false);
			this.wizardPage1.ResumeLayout(false);
			this.wizardPage2.ResumeLayout(false);
			this.wizardPage2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
