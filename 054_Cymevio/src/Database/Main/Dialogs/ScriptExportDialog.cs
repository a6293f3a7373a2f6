/*
 * Runs a two-page wizard that lets the user pick database objects and script options, then hands
 * them to a ScriptExportManager and shows its progress. The constructor builds the controls, loads
 * saved options from the shared ScriptExportSettings object and fills the object list. Check-box
 * and radio handlers write into that same settings object as the user works, and SetSettings
 * copies every control back when the form closes. ExportData checks the target file, collects
 * encoding, culture and checked objects, and starts the export. The manager's progress and finish
 * events drive the ProgressBarDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Common.Text;
using Cymevio.Common.Utility.Controls;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Main.Dialogs
{
	public class ScriptExportDialog: Form, IProgressService
	{
		/// <summary>
		/// Set by ExportData from the check boxes, using the rules in GetExportType.
		/// </summary>
		private ScriptExportSettings.ExportContent exportType = ScriptExportSettings.ExportContent.TABLESTRUCTURE;
		private readonly EventHandler idleHandler;
		private readonly IMessageService ims;
		private readonly DatabaseProvider DbProvider;
		private readonly ScriptExportSettings settings;
		private ExportFileFormat expFormat;
		private ProgressBarDialog pbar;
		private readonly ScriptExportManager exportManager;
		private bool populateAll = true;
		private readonly DbObjectCollection<DbObject> tableList = new DbObjectCollection<DbObject>();
		private string ext = "sql";
		private string sql_filter = "SQL File (*.sql)|*.sql|All files (*.*)|*.*";
		private string jql_filter = "JQL File (*.jql)|*.jql|All files (*.*)|*.*";
		private readonly string dbName = string.Empty;
		private string filePath = string.Empty;

		private IContainer components;
		private Panel panelEx1;
		private GroupBox groupBox2;
		private ComboBox cbEncoding;
		private TextBoxX tbFileName;
		private ButtonX btnBrowse;
		private GroupBox groupBox1;
		private RadioButton rbTableIfNecessary;
		private RadioButton rbFirstDropTable;
		private RadioButton rbCreateTable;
		private CheckBox cbTableStructure;
		private CheckBox cbExportData;
		private CheckBox cbDbStructure;
		private Wizard wizard1;
		private WizardPage wizardPage1;
		private WizardPage wizardPage2;
		private Label lbTableExample;
		private ImageList imageList1;
		private DataSourceListView dsItemsList;
		private GroupBox groupBox3;
		private ComboBox cbCultureInfo;

		/// <summary>
		/// Passes a cancel request from the progress service to the running export.
		/// </summary>
		public void Cancel()
		{
			exportManager.CancelExport();
		}

		/// <summary>
		/// Steps run in order: controls exist before the handlers and settings touch them, and
		/// InitSettings sets ext and the file name before PopulateItems fills the list.
		/// </summary>
		public ScriptExportDialog(IMessageService ims, DatabaseProvider provider, DbObjectCollection<DbObject> tableList, ScriptExportSettings settings, ExportFileFormat expFormat, string ext)
		{
			InitializeComponent();
			this.expFormat = expFormat;
			this.ims = ims;
			DbProvider = provider;
			this.settings = settings;
			this.tableList = tableList;
			dbName = provider.CurrentDatabase.Name;
			exportManager = new ScriptExportManager(provider);
			exportManager.OnExportEvent += exportManager_OnExportEvent;
			exportManager.OnExportFinishedEvent += exportManager_OnExportFinishedEvent;

			// Changing Checked from false raises cbData_CheckedChanged, so settings.ExportData
			// also becomes true here.
			cbExportData.Checked = true;

			// NoSQL and MongoDB providers get no structure or data choice.
			if(provider is NoSqlProvider || provider.ProviderType == ProviderType.NET_MONGODB)
			{
				cbTableStructure.Enabled = false;
				cbDbStructure.Enabled = false;
				cbExportData.Enabled = false;
			}

			InitSettings(ext);
			PopulateItems();
			Application.Idle += idleHandler;
		}

		/// <summary>
		/// Data wins over structure alone. Both boxes checked gives DATA_AND_STRUCTURE, data only
		/// gives DATA_ONLY, and structure only or neither box gives TABLESTRUCTURE.
		/// </summary>
		private ScriptExportSettings.ExportContent GetExportType()
		{
			if(cbExportData.Checked && cbTableStructure.Checked)
				return ScriptExportSettings.ExportContent.DATA_AND_STRUCTURE;
			if(cbExportData.Checked)
				return ScriptExportSettings.ExportContent.DATA_ONLY;
			
			if(cbTableStructure.Checked)
				return ScriptExportSettings.ExportContent.TABLESTRUCTURE;
			
			return ScriptExportSettings.ExportContent.TABLESTRUCTURE;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// Only SQL_FILE selects the SQL filter; every other format gets the JQL one.
			var filter = expFormat == ExportFileFormat.SQL_FILE ? sql_filter : jql_filter;
			var file = GuiUtil.SaveFile(this, ext, filter);
			// An empty result leaves the current name in place, as when the save dialog is
			// cancelled.
			if(file.Length > 0)
				tbFileName.Text = file;
		}

		private void GetEncodingAndCulture()
		{
			// The combo box was filled in the order of EncodingUtility.GetEncodingNames, so its
			// index maps straight to GetEncoding.
			settings.Encoding = EncodingUtility.GetEncoding(cbEncoding.SelectedIndex);

			string name = cbCultureInfo.SelectedItem.ToString();
			// Matches by display name because the combo box stores only names. If no neutral
			// culture matches, ExportCultureInfo keeps its previous value.
			foreach(CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
			{
				if(cultureInfo.DisplayName == name)
				{
					settings.ExportCultureInfo = cultureInfo;
					break;
				}
			}
		}

		private void cbData_CheckedChanged(object sender, EventArgs e)
		{
			settings.ExportData = cbExportData.Checked;
		}

		private void cbStructure_CheckedChanged(object sender, EventArgs e)
		{
			// The create/drop/if-necessary radios only mean something with table structure, so
			// they follow this box. Checking rbCreateTable also fires its handler, which sets
			// TableExportOptions.
			rbCreateTable.Enabled = cbTableStructure.Checked;
			rbFirstDropTable.Enabled = cbTableStructure.Checked;
			rbTableIfNecessary.Enabled = cbTableStructure.Checked;
			rbCreateTable.Checked = cbTableStructure.Checked;

			settings.ExportTableStructure = cbTableStructure.Checked;
		}

		private void cbDbStructure_CheckedChanged(object sender, EventArgs e)
		{
			settings.ExportDbStructure = cbDbStructure.Checked;
		}

		private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
		{
			ExportData();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitSettings(string ext)
		{
			this.ext = ext;

			// Encodings are added before SelectedIndex is restored, because the saved index must
			// exist in the list.
			string[] str = EncodingUtility.GetEncodingNames();
			foreach(string s in str)
				cbEncoding.Items.Add(s);

			cbEncoding.SelectedIndex = settings.EncodingIndex;

			CultureInfo[] temp = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
			foreach(CultureInfo ci in temp)
				cbCultureInfo.Items.Add(ci.DisplayName);

			cbCultureInfo.SelectedItem = CultureInfo.InvariantCulture.DisplayName;
			string schName = DbProvider.CurrentDatabaseName + "_Script";
			// With exactly one preselected table, the default file is named after that table.
			// Otherwise it is named after the database. Both use the last used folder.
			if(tableList != null && tableList.Count == 1)
				tbFileName.Text = FileUtility.GetFilePath(settings.LastUsedPath, tableList[0].Name, schName, ext);
			else
				tbFileName.Text = FileUtility.GetFilePath(settings.LastUsedPath, dbName, schName, ext);
			cbTableStructure.Checked = settings.ExportTableStructure;
			cbDbStructure.Checked = settings.ExportDbStructure;
			cbExportData.Checked = true;

			// Each branch marks one data export flag and sets ExportType. Formats not listed leave
			// both unchanged.
			switch(expFormat)
			{
				case ExportFileFormat.EDB_FILE:
				{
					settings.JqlDataExport = true;
					settings.ExportType = DataExportType.Jql;
					break;
				}
				case ExportFileFormat.SQL_FILE:
				case ExportFileFormat.ORCL_SQL_FILE:
				case ExportFileFormat.PSQL_SQL_FILE:
				{
					settings.SqlDataExport = true;
					settings.ExportType = DataExportType.Sql;
					break;
				}
				case ExportFileFormat.JSON_FILE:
				{
					settings.JsonDataExport = true;
					settings.ExportType = DataExportType.Json;
					break;
				}
				case ExportFileFormat.XML_FILE:
				{
					settings.XmlDataExport = true;
					settings.ExportType = DataExportType.Xml;
					break;
				}
			}
			// Structure options are offered only for the three SQL formats.
			cbTableStructure.Enabled = expFormat == ExportFileFormat.ORCL_SQL_FILE || expFormat == ExportFileFormat.SQL_FILE|| expFormat == ExportFileFormat.PSQL_SQL_FILE;
			cbDbStructure.Enabled = expFormat == ExportFileFormat.ORCL_SQL_FILE || expFormat == ExportFileFormat.SQL_FILE || expFormat == ExportFileFormat.PSQL_SQL_FILE;

			// Setting Checked raises the radios' CheckedChanged handlers, which update
			// TableExportOptions and the example label.
			rbCreateTable.Checked = settings.CreateTable;
			rbTableIfNecessary.Checked = settings.CreateTableIfNecessary;
			rbFirstDropTable.Checked = settings.FirstDropTable;
			rbCreateTable.Enabled = settings.ExportTableStructure;
			rbTableIfNecessary.Enabled = settings.ExportTableStructure;
			rbFirstDropTable.Enabled = settings.ExportTableStructure;
		}

		private void Initialize(string dbName)
		{
			DatabaseProvider provider = DbProvider;
		}

		private void PopulateItems()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Set before populating so the items added below start checked.
				dsItemsList.CheckItemsOnInit = true;
				// With no preselected objects, each backup schema category is loaded from the
				// provider into CurrentDatabase and its folder is listed.
				if(tableList == null || tableList.Count == 0)
				{
					foreach(var category in DbProvider.GetBackupSchemaObjects())
					{
						DbProvider.GetDbObjects(category, DbProvider.CurrentDatabase, false);
						DbObjectCollection<DbObject> testFolder = DbProvider.CurrentDatabase[category.DbObjectType];
						dsItemsList.PopulateItems(testFolder);
					}
				}
				else
				{
					dsItemsList.PopulateItems(tableList);
				}
			}
			finally
			{
				// Restored in finally so a failed load does not leave the wait cursor showing.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Passes no table list, so the dialog offers every backup schema object. The using block
		/// disposes the form after the modal call returns.
		/// </summary>
		public static void Show(Form parent, DatabaseProvider dialect, IMessageService ims, ScriptExportSettings settings, ExportFileFormat expFormat, string ext)
		{
			using(var dlg = new ScriptExportDialog(ims, dialect, null, settings, expFormat, ext))
				dlg.ShowDialog(parent);
		}

		private void ScriptExportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs on every close path, including the Cancel button, so options are saved even
			// when nothing was exported.
			Application.Idle -= idleHandler;
			SetSettings();
		}

		public void SetSettings()
		{
			settings.ExportTableStructure = cbTableStructure.Checked;
			settings.ExportDbStructure = cbDbStructure.Checked;
			settings.ExportData = cbExportData.Checked;
			settings.CreateTable = rbCreateTable.Checked;
			settings.CreateTableIfNecessary = rbTableIfNecessary.Checked;
			settings.FirstDropTable = rbFirstDropTable.Checked;
			if(tbFileName.Text.Length > 0)
				settings.LastUsedPath = Path.GetDirectoryName(tbFileName.Text);
			settings.EncodingIndex = cbEncoding.SelectedIndex;
			settings.CultureIndex = cbCultureInfo.SelectedIndex;
		}

		private void brnExport_Click(object sender, EventArgs e)
		{
			ExportData();
		}

		private void ExportData()
		{
			Cursor.Current = Cursors.WaitCursor;

			filePath = tbFileName.Text;
			// An empty name stops the export before any file is touched.
			if(filePath.Length == 0)
			{
				ims.ShowErrorDialog("Please browse a file name to export");
				return;
			}

			if(File.Exists(filePath))
			{
				// Answering No aborts. Otherwise the old file is deleted first, and a failed
				// delete is reported and also aborts.
				if(ims.ShowQuestionDialog("The file already exists. Overwrite file " + filePath + "?") == NMessageBoxResult.No)
					return;
				try
				{
					File.Delete(filePath);
				}
				catch(Exception ex)
				{
					ims.ShowErrorDialog(ex);
					return;
				}
			}

			// Encoding, culture, path, content type and format are all written into settings
			// before the manager reads them.
			GetEncodingAndCulture();
			settings.FilePath = tbFileName.Text;
			exportType = GetExportType();
			settings.ExportFormat = expFormat;

			List<DbObject> checkedItems = dsItemsList.GetCheckedItems<DbObject>();
			Cursor.Current = Cursors.Default;
			// pbar is created before ExportScript because the manager's event handlers write to
			// it. ShowDialog then blocks until the user closes the progress dialog.
			pbar = new ProgressBarDialog("Export", this);
			exportManager.ExportScript(dbName, checkedItems, settings);
			pbar.ShowDialog(this);
		}

		void exportManager_OnExportFinishedEvent(object source, string msg, Exception exp)
		{
			// An exception's message is placed before the manager's text, and the bar is forced to
			// 100 either way.
			string message = exp != null ? exp.Message + msg : msg;
			pbar.StepContinue(100, message);
			if(pbar != null)
				pbar.EnableButtons(true, false);
		}

		/// <summary>
		/// Forwards each progress step and message from the manager to the progress dialog.
		/// </summary>
		private void exportManager_OnExportEvent(object sender, int step, string msg)
		{
			pbar.StepContinue(step, msg);
		}

		/// <summary>
		/// Each table radio stores its option in settings and shows a sample statement in
		/// lbTableExample.
		/// </summary>
		private void rbCreateTable_CheckedChanged(object sender, EventArgs e)
		{
			settings.TableExportOptions = ScriptExportSettings.TableOptions.CREATE_TABLE;
			lbTableExample.Text = "CREATE TABLE TEST ...";
		}
		
		private void rbFirstDropTable_CheckedChanged(object sender, EventArgs e)
		{
			settings.TableExportOptions = ScriptExportSettings.TableOptions.FIRST_DROP_TABLE;
			lbTableExample.Text = "CREATE TABLE IF NOT EXISTS TEST ...";
		}

		private void rbIfNecessary_CheckedChanged(object sender, EventArgs e)
		{
			settings.TableExportOptions = ScriptExportSettings.TableOptions.IF_NECESSARY;
			lbTableExample.Text = "DROP TABLE IF EXISTS TEST;\n CREATE TABLE TEST ...";
		}

		/// <summary>
		/// The database option handlers only record DbExportOptions.
		/// </summary>
		private void rbCreateDb_CheckedChanged(object sender, EventArgs e)
		{
			settings.DbExportOptions = ScriptExportSettings.DbOptions.CREATE_DB;
		}
		private void rbFirstDropDb_CheckedChanged(object sender, EventArgs e)
		{
			settings.DbExportOptions = ScriptExportSettings.DbOptions.FIRST_DROP_DB;
		}

		private void rbIfNecessaryDb_CheckedChanged(object sender, EventArgs e)
		{
			settings.DbExportOptions = ScriptExportSettings.DbOptions.IF_NECESSARY;
		}

		/// <summary>
		/// Disposes the designer container, which owns imageList1, before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls, applies localized resources and wires every event
		/// handler used above. Handlers and controls added elsewhere must be hooked up here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScriptExportDialog));
			imageList1 = new ImageList(components);
			panelEx1 = new Panel();
			tbFileName = new TextBoxX();
			btnBrowse = new ButtonX();
			cbDbStructure = new CheckBox();
			groupBox1 = new GroupBox();
			lbTableExample = new Label();
			rbTableIfNecessary = new RadioButton();
			rbFirstDropTable = new RadioButton();
			rbCreateTable = new RadioButton();
			cbExportData = new CheckBox();
			cbTableStructure = new CheckBox();
			groupBox2 = new GroupBox();
			cbEncoding = new ComboBox();
			wizard1 = new Wizard();
			wizardPage1 = new WizardPage();
			dsItemsList = new DataSourceListView();
			wizardPage2 = new WizardPage();
			groupBox3 = new GroupBox();
			cbCultureInfo = new ComboBox();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			wizard1.SuspendLayout();
			wizardPage1.SuspendLayout();
			wizardPage2.SuspendLayout();
			groupBox3.SuspendLayout();
			SuspendLayout();
			// 
			// imageList1
			// 
			imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = Color.Transparent;
			imageList1.Images.SetKeyName(0, "table16.gif");
			imageList1.Images.SetKeyName(1, "view16.gif");
			imageList1.Images.SetKeyName(2, "procedure16.gif");
			// 
			// panelEx1
			// 
			resources.ApplyResources(panelEx1, "panelEx1");
			panelEx1.Name = "panelEx1";
			// 
			// tbFileName
			// 
			resources.ApplyResources(tbFileName, "tbFileName");
			tbFileName.BackColor = Color.White;
			tbFileName.Border.Class = "TextBoxBorder";
			tbFileName.Border.CornerType = eCornerType.Square;
			tbFileName.Name = "tbFileName";
			tbFileName.WatermarkColor = SystemColors.GradientActiveCaption;
			// 
			// btnBrowse
			// 
			btnBrowse.AccessibleRole = AccessibleRole.PushButton;
			resources.ApplyResources(btnBrowse, "btnBrowse");
			btnBrowse.Name = "btnBrowse";
			btnBrowse.Click += btnBrowse_Click;
			// 
			// cbDbStructure
			// 
			resources.ApplyResources(cbDbStructure, "cbDbStructure");
			cbDbStructure.Name = "cbDbStructure";
			cbDbStructure.UseVisualStyleBackColor = true;
			cbDbStructure.CheckedChanged += cbDbStructure_CheckedChanged;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(lbTableExample);
			groupBox1.Controls.Add(rbTableIfNecessary);
			groupBox1.Controls.Add(rbFirstDropTable);
			groupBox1.Controls.Add(rbCreateTable);
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// 
			// lbTableExample
			// 
			lbTableExample.ForeColor = Color.DarkGreen;
			resources.ApplyResources(lbTableExample, "lbTableExample");
			lbTableExample.Name = "lbTableExample";
			// 
			// rbTableIfNecessary
			// 
			resources.ApplyResources(rbTableIfNecessary, "rbTableIfNecessary");
			rbTableIfNecessary.Name = "rbTableIfNecessary";
			rbTableIfNecessary.TabStop = true;
			rbTableIfNecessary.UseVisualStyleBackColor = true;
			rbTableIfNecessary.CheckedChanged += rbIfNecessary_CheckedChanged;
			// 
			// rbFirstDropTable
			// 
			resources.ApplyResources(rbFirstDropTable, "rbFirstDropTable");
			rbFirstDropTable.Name = "rbFirstDropTable";
			rbFirstDropTable.TabStop = true;
			rbFirstDropTable.UseVisualStyleBackColor = true;
			rbFirstDropTable.CheckedChanged += rbFirstDropTable_CheckedChanged;
			// 
			// rbCreateTable
			// 
			resources.ApplyResources(rbCreateTable, "rbCreateTable");
			rbCreateTable.Name = "rbCreateTable";
			rbCreateTable.TabStop = true;
			rbCreateTable.UseVisualStyleBackColor = true;
			rbCreateTable.CheckedChanged += rbCreateTable_CheckedChanged;
			// 
			// cbExportData
			// 
			resources.ApplyResources(cbExportData, "cbExportData");
			cbExportData.Name = "cbExportData";
			cbExportData.UseVisualStyleBackColor = true;
			cbExportData.CheckedChanged += cbData_CheckedChanged;
			// 
			// cbTableStructure
			// 
			resources.ApplyResources(cbTableStructure, "cbTableStructure");
			cbTableStructure.Name = "cbTableStructure";
			cbTableStructure.UseVisualStyleBackColor = true;
			cbTableStructure.CheckedChanged += cbStructure_CheckedChanged;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(cbEncoding);
			resources.ApplyResources(groupBox2, "groupBox2");
			groupBox2.Name = "groupBox2";
			groupBox2.TabStop = false;
			// 
			// cbEncoding
			// 
			cbEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
			cbEncoding.FormattingEnabled = true;
			resources.ApplyResources(cbEncoding, "cbEncoding");
			cbEncoding.Name = "cbEncoding";
			// 
			// wizard1
			// 
			resources.ApplyResources(wizard1, "wizard1");
			wizard1.Cursor = Cursors.Default;
			wizard1.FinishButtonTabIndex = 3;
			wizard1.FinishButtonWidth = 85;
			wizard1.FooterStyle.BackColor = SystemColors.Control;
			wizard1.FooterStyle.BackColorGradientAngle = 90;
			wizard1.FooterStyle.BorderBottomWidth = 1;
			wizard1.FooterStyle.BorderColor = SystemColors.Control;
			wizard1.FooterStyle.BorderLeftWidth = 1;
			wizard1.FooterStyle.BorderRightWidth = 1;
			wizard1.FooterStyle.BorderTop = eStyleBorderType.Etched;
			wizard1.FooterStyle.BorderTopColor = SystemColors.Control;
			wizard1.FooterStyle.BorderTopWidth = 1;
			wizard1.FooterStyle.CornerType = eCornerType.Square;
			wizard1.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
			wizard1.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			wizard1.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			wizard1.HeaderDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			wizard1.HeaderDescriptionIndent = 16;
			wizard1.HeaderHeight = 40;
			wizard1.HeaderImageVisible = false;
			wizard1.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
			wizard1.HeaderStyle.BackColorGradientAngle = 90;
			wizard1.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
			wizard1.HeaderStyle.BorderBottomWidth = 1;
			wizard1.HeaderStyle.BorderColor = SystemColors.Control;
			wizard1.HeaderStyle.BorderLeftWidth = 1;
			wizard1.HeaderStyle.BorderRightWidth = 1;
			wizard1.HeaderStyle.BorderTopWidth = 1;
			wizard1.HeaderStyle.CornerType = eCornerType.Square;
			wizard1.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
			wizard1.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			wizard1.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
			wizard1.Name = "wizard1";
			wizard1.WizardPages.AddRange(new WizardPage[] { wizardPage1, wizardPage2 });
			wizard1.FinishButtonClick += wizard1_FinishButtonClick;
			// 
			// wizardPage1
			// 
			resources.ApplyResources(wizardPage1, "wizardPage1");
			wizardPage1.AntiAlias = false;
			wizardPage1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			wizardPage1.Controls.Add(dsItemsList);
			wizardPage1.Controls.Add(tbFileName);
			wizardPage1.Controls.Add(btnBrowse);
			wizardPage1.HelpButtonVisible = eWizardButtonState.True;
			wizardPage1.Name = "wizardPage1";
			wizardPage1.Style.CornerType = eCornerType.Square;
			wizardPage1.StyleMouseDown.CornerType = eCornerType.Square;
			wizardPage1.StyleMouseOver.CornerType = eCornerType.Square;
			// 
			// dsItemsList
			// 
			resources.ApplyResources(dsItemsList, "dsItemsList");
			dsItemsList.MultipleCheck = true;
			dsItemsList.Name = "dsItemsList";
			// 
			// wizardPage2
			// 
			resources.ApplyResources(wizardPage2, "wizardPage2");
			wizardPage2.AntiAlias = false;
			wizardPage2.ColorSchemeStyle = eDotNetBarStyle.OfficeMobile2014;
			wizardPage2.Controls.Add(groupBox3);
			wizardPage2.Controls.Add(cbDbStructure);
			wizardPage2.Controls.Add(groupBox1);
			wizardPage2.Controls.Add(groupBox2);
			wizardPage2.Controls.Add(cbTableStructure);
			wizardPage2.Controls.Add(cbExportData);
			wizardPage2.HelpButtonVisible = eWizardButtonState.True;
			wizardPage2.Name = "wizardPage2";
			wizardPage2.Style.CornerType = eCornerType.Square;
			wizardPage2.StyleMouseDown.CornerType = eCornerType.Square;
			wizardPage2.StyleMouseOver.CornerType = eCornerType.Square;
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(cbCultureInfo);
			resources.ApplyResources(groupBox3, "groupBox3");
			groupBox3.Name = "groupBox3";
			groupBox3.TabStop = false;
			// 
			// cbCultureInfo
			// 
			cbCultureInfo.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCultureInfo.FormattingEnabled = true;
			resources.ApplyResources(cbCultureInfo, "cbCultureInfo");
			cbCultureInfo.Name = "cbCultureInfo";
			// 
			// ScriptExportDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(wizard1);
			DoubleBuffered = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ScriptExportDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			FormClosing += ScriptExportDialog_FormClosing;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			wizard1.ResumeLayout(false);
			wizardPage1.ResumeLayout(false);
			wizardPage2.ResumeLayout(false);
			wizardPage2.PerformLayout();
			groupBox3.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
