/*
 * Hosts a two-page wizard that gathers CSV import settings (encoding, field separator, encloser,
 * comment character, header flag, error limit, source files and optionally one existing target
 * table) and passes them to a CsvImportManager when Finish is clicked. The constructor fills the
 * option lists, loads the provider's tables and subscribes to the manager's progress and finish
 * events, which drive the progress bar and log on the second page. Closing the form removes those
 * subscriptions and the idle handler. Through IProgressService, a caller can cancel a running
 * import.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Cymevio.Common.Gui;
using Cymevio.Common.Text;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Import;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Application = System.Windows.Forms.Application;

#endregion Imports

namespace Cymevio.Database.Main.Dialogs
{
    public class DataImportDialog : OfficeForm, IProgressService
    {
        public DataImportDialog(DatabaseProvider provider, IMessageService ims)
        {
            InitializeComponent();
            this.provider = provider;
            this.ims = ims;

            // Encodings are added in the order GetEncodingNames returns them, and GetEncoding
            // later passes the selected index straight back, so this order must be kept.
            foreach (var name in EncodingUtility.GetEncodingNames())
            {
                cbEncoding.Items.Add(name);
            }
            // Selecting index 0 on each combo needs at least one item; the other three combos get
            // theirs in InitializeComponent.
            cbEncoding.SelectedIndex = 0;
            cbFieldSeperator.SelectedIndex = 0;
            cboxFieldEncloser.SelectedIndex = 0;
            cboxComment.SelectedIndex = 0;
            imgList.Images.Add(Images.table16);
            imgList.Images.Add(Images.view16);
            imgList.Images.Add(Images.Document_16);
            lvTables.SmallImageList = imgList;
            // The table list stays disabled until the existing-table checkbox is ticked.
            lvTables.Enabled = false;

            PopulateTableList();
            // The handler is kept in a readonly field so that FormClosing can detach the same
            // delegate from the static Application.Idle event.
            idleHandler = Enabler;
            Application.Idle += idleHandler;

            importManager.OnEIEvent += dim_OnImport;
            importManager.OnEIEventFinished += importManager_OnEIEventFinished;
        }
        #region IProgressService Members
        /// <summary>
        /// Forwards the cancel request to the import manager.
        /// </summary>
        public void Cancel()
        {
            importManager.CancelImport();
        }
        #endregion
        private void Enabler(object sender, EventArgs e)
        {
            if (lvTables.CheckedItems.Count > 0)
            {
                bool flag = tbFileName.Text.Length > 0;
            }
        }

        /// <summary>
        /// The finish event forces the bar to 100 even if the last step was lower, and logs the
        /// final message.
        /// </summary>
        private void importManager_OnEIEventFinished(object sender, string msg)
        {
            pbar.Value = 100;
            rtbLog.AppendText(msg + Environment.NewLine);
        }

        /// <summary>
        /// The step is written directly into the progress bar value, and empty messages are not
        /// logged.
        /// </summary>
        private void dim_OnImport(object sender, int step, string msg)
        {
            pbar.Value = step;
            if (msg != string.Empty)
            {
                rtbLog.AppendText(msg + Environment.NewLine);
            }
        }

        /// <summary>
        /// Copies the current control values into the fields and a CsvImportParameters object, then
        /// starts the import. Any exception from these steps is shown through the message service
        /// instead of propagating.
        /// </summary>
        private void DoImport()
        {
            try
            {
                encoding = GetEncoding();

                // Only the first character of each chosen item is used. An empty text throws here
                // and ends in the error dialog.
                fieldSeperator = cbFieldSeperator.Text[0];
                fieldEncloser = cboxFieldEncloser.Text[0];
                comment = cboxComment.Text[0];
                hasHaeaders = cboxHasHeaders.Checked;
                breakAterError = integerInput1.Value;

                var importparams = new CsvImportParameters();
                importparams.hasHeaders = hasHaeaders;
                importparams.fieldSeperator = fieldSeperator;
                importparams.fieldEncloser = fieldEncloser;
                importparams.comment = comment;
                importparams.encoding = encoding;
                importparams.breakAfterError = breakAterError;
                // The first checked table is used, and lvTables_ItemCheck keeps at most one
                // checked. With none checked, tableName, which is always empty, is used.
                importparams.TableName = lvTables.CheckedItems.Count > 0 ? lvTables.CheckedItems[0].Text : tableName;
                importparams.Files = files;
                importparams.Provider = provider;

                // With the existing-table box unticked, the table name is blanked even if a table
                // is still checked. For example, a checked "Orders" gives "Orders" only when the
                // box is ticked and "" otherwise.
                if (!cbImportExisting.Checked)
                {
                    importparams.TableName = "";
                }

                // The log is cleared so that each run shows only its own messages.
                rtbLog.ResetText(); ;
                importManager.ImportData(importparams);
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string filter = @"CSV File (*.csv)|*.csv|All files (*.*)|*.*";
            // Multiple selection is allowed, and all chosen paths go to the import, while the text
            // box shows only the first.
            files = GuiUtil.OpenFile(this, filter, true);
            if (files.Length > 0)
                tbFileName.Text = files[0];
        }

        private void lvDatabases_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            bool flag = e.Item.Checked;
        }

        private void PopulateTableList()
        {
            ImportHelper.GetProviderTables(lvTables, provider);
        }

        /// <summary>
        /// ItemCheck fires before the new state is applied, so CheckedItems still holds the
        /// previous choice. Unchecking it here makes the list behave as single choice.
        /// </summary>
        private void lvTables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if ((e.NewValue == CheckState.Checked) && (lvTables.CheckedItems.Count > 0))
            {
                lvTables.CheckedItems[0].Selected = false;
                lvTables.CheckedItems[0].Checked = false;
            }
        }

        /// <summary>
        /// Maps the combo's selected position to an Encoding.
        /// </summary>
        private Encoding GetEncoding()
        {
            return EncodingUtility.GetEncoding(cbEncoding.SelectedIndex);
        }

        private void cboxHasHeaders_CheckedChanged(object sender, EventArgs e)
        {
            hasHaeaders = cboxHasHeaders.Checked;
        }

        /// <summary>
        /// Application.Idle is static, so leaving the handler attached would keep this form
        /// reachable after it closes. The manager events are detached as well.
        /// </summary>
        private void DataImportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.Idle -= idleHandler;
            importManager.OnEIEvent -= dim_OnImport;
            importManager.OnEIEventFinished -= importManager_OnEIEventFinished;
        }

        private void cbImportExisting_CheckedChanged(object sender, EventArgs e)
        {
            lvTables.Enabled = cbImportExisting.Checked;
        }

        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            DoImport();
        }

        /// <summary>
        /// Releases designer components before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private IContainer components;
        private ListView lvTables;
        private ColumnHeader chTables;
        private GroupBox groupBox1;
        private TextBoxX tbFileName;
        private ButtonX btnBrowse;
        private ComboBox cbFieldSeperator;
        private ComboBox cbEncoding;
        private CheckBox cboxHasHeaders;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cboxFieldEncloser;
        private Label label4;
        private ComboBox cboxComment;
        private GroupBox groupBox2;
        private Label label5;
        private IntegerInput integerInput1;
        private Wizard wizard1;
        private WizardPage wizardPage1;
        private WizardPage wizardPage2;
        private RichTextBoxEx rtbLog;
        private CheckBox cbImportExisting;
        private ProgressBarX pbar;
        private GroupBox groupBox3;

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DataImportDialog));
            groupBox2 = new GroupBox();
            label5 = new Label();
            integerInput1 = new IntegerInput();
            cbEncoding = new ComboBox();
            cboxComment = new ComboBox();
            label4 = new Label();
            cboxHasHeaders = new CheckBox();
            label2 = new Label();
            label3 = new Label();
            cbFieldSeperator = new ComboBox();
            cboxFieldEncloser = new ComboBox();
            label1 = new Label();
            lvTables = new ListView();
            chTables = new ColumnHeader();
            groupBox1 = new GroupBox();
            tbFileName = new TextBoxX();
            btnBrowse = new ButtonX();
            wizard1 = new Wizard();
            wizardPage1 = new WizardPage();
            groupBox3 = new GroupBox();
            cbImportExisting = new CheckBox();
            wizardPage2 = new WizardPage();
            pbar = new ProgressBarX();
            rtbLog = new RichTextBoxEx();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)integerInput1).BeginInit();
            groupBox1.SuspendLayout();
            wizard1.SuspendLayout();
            wizardPage1.SuspendLayout();
            groupBox3.SuspendLayout();
            wizardPage2.SuspendLayout();
            SuspendLayout();
            //
            // groupBox2
            //
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(integerInput1);
            groupBox2.Controls.Add(cbEncoding);
            groupBox2.Controls.Add(cboxComment);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(cboxHasHeaders);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(cbFieldSeperator);
            groupBox2.Controls.Add(cboxFieldEncloser);
            groupBox2.Controls.Add(label1);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // label5
            //
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            //
            // integerInput1
            //
            integerInput1.BackgroundStyle.Class = "DateTimeInputBackground";
            integerInput1.BackgroundStyle.CornerType = eCornerType.Square;
            integerInput1.ButtonFreeText.Shortcut = eShortcut.F2;
            resources.ApplyResources(integerInput1, "integerInput1");
            integerInput1.Name = "integerInput1";
            integerInput1.ShowUpDown = true;
            integerInput1.Value = 1000;
            //
            // cbEncoding
            //
            cbEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
            cbEncoding.FormattingEnabled = true;
            resources.ApplyResources(cbEncoding, "cbEncoding");
            cbEncoding.Name = "cbEncoding";
            //
            // cboxComment
            //
            cboxComment.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxComment.FormattingEnabled = true;
            cboxComment.Items.AddRange(new object[]
            {
                resources.GetString("cboxComment.Items"),
                resources.GetString("cboxComment.Items1")
            });
            resources.ApplyResources(cboxComment, "cboxComment");
            cboxComment.Name = "cboxComment";
            //
            // label4
            //
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            //
            // cboxHasHeaders
            //
            resources.ApplyResources(cboxHasHeaders, "cboxHasHeaders");
            cboxHasHeaders.Checked = true;
            cboxHasHeaders.CheckState = CheckState.Checked;
            cboxHasHeaders.Name = "cboxHasHeaders";
            cboxHasHeaders.UseVisualStyleBackColor = true;
            cboxHasHeaders.CheckedChanged += cboxHasHeaders_CheckedChanged;
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // cbFieldSeperator
            //
            cbFieldSeperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFieldSeperator.FormattingEnabled = true;
            cbFieldSeperator.Items.AddRange(new object[]
            {
                resources.GetString("cbFieldSeperator.Items"),
                resources.GetString("cbFieldSeperator.Items1"),
                resources.GetString("cbFieldSeperator.Items2"),
                resources.GetString("cbFieldSeperator.Items3"),
                resources.GetString("cbFieldSeperator.Items4"),
                resources.GetString("cbFieldSeperator.Items5")
            });
            resources.ApplyResources(cbFieldSeperator, "cbFieldSeperator");
            cbFieldSeperator.Name = "cbFieldSeperator";
            //
            // cboxFieldEncloser
            //
            cboxFieldEncloser.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxFieldEncloser.FormattingEnabled = true;
            cboxFieldEncloser.Items.AddRange(new object[]
            {
                resources.GetString("cboxFieldEncloser.Items"),
                resources.GetString("cboxFieldEncloser.Items1")
            });
            resources.ApplyResources(cboxFieldEncloser, "cboxFieldEncloser");
            cboxFieldEncloser.Name = "cboxFieldEncloser";
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // lvTables
            //
            resources.ApplyResources(lvTables, "lvTables");
            lvTables.CheckBoxes = true;
            lvTables.Columns.AddRange(new[] { chTables });
            lvTables.Name = "lvTables";
            lvTables.UseCompatibleStateImageBehavior = false;
            lvTables.View = View.Details;
            lvTables.ItemCheck += lvTables_ItemCheck;
            //
            // chTables
            //
            resources.ApplyResources(chTables, "chTables");
            //
            // groupBox1
            //
            groupBox1.Controls.Add(tbFileName);
            groupBox1.Controls.Add(btnBrowse);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            //
            // tbFileName
            //
            resources.ApplyResources(tbFileName, "tbFileName");
            tbFileName.BackColor = Color.White;
            tbFileName.Border.Class = "TextBoxBorder";
            tbFileName.Border.CornerType = eCornerType.Square;
            tbFileName.Name = "tbFileName";
            tbFileName.ReadOnly = true;
            //
            // btnBrowse
            //
            btnBrowse.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(btnBrowse, "btnBrowse");
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Click += btnBrowse_Click;
            //
            // wizard1
            //
            resources.ApplyResources(wizard1, "wizard1");
            wizard1.Cursor = Cursors.Default;
            wizard1.FinishButtonTabIndex = 3;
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
            wizard1.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            wizard1.HeaderDescriptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            wizard1.HeaderDescriptionIndent = 16;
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
            wizard1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            wizard1.Name = "wizard1";
            wizard1.WizardPages.AddRange(new[] { wizardPage1, wizardPage2 });
            wizard1.FinishButtonClick += wizard1_FinishButtonClick;
            //
            // wizardPage1
            //
            resources.ApplyResources(wizardPage1, "wizardPage1");
            wizardPage1.AntiAlias = false;
            wizardPage1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            wizardPage1.Controls.Add(groupBox1);
            wizardPage1.Controls.Add(groupBox3);
            wizardPage1.Controls.Add(groupBox2);
            wizardPage1.HelpButtonVisible = eWizardButtonState.True;
            wizardPage1.Name = "wizardPage1";
            wizardPage1.Style.CornerType = eCornerType.Square;
            wizardPage1.StyleMouseDown.CornerType = eCornerType.Square;
            wizardPage1.StyleMouseOver.CornerType = eCornerType.Square;
            //
            // groupBox3
            //
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(cbImportExisting);
            groupBox3.Controls.Add(lvTables);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            //
            // cbImportExisting
            //
            resources.ApplyResources(cbImportExisting, "cbImportExisting");
            cbImportExisting.Name = "cbImportExisting";
            cbImportExisting.UseVisualStyleBackColor = true;
            cbImportExisting.CheckedChanged += cbImportExisting_CheckedChanged;
            //
            // wizardPage2
            //
            resources.ApplyResources(wizardPage2, "wizardPage2");
            wizardPage2.AntiAlias = false;
            wizardPage2.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            wizardPage2.Controls.Add(pbar);
            wizardPage2.Controls.Add(rtbLog);
            wizardPage2.HelpButtonVisible = eWizardButtonState.True;
            wizardPage2.Name = "wizardPage2";
            wizardPage2.Style.CornerType = eCornerType.Square;
            wizardPage2.StyleMouseDown.CornerType = eCornerType.Square;
            wizardPage2.StyleMouseOver.CornerType = eCornerType.Square;
            //
            // pbar
            //
            pbar.BackgroundStyle.CornerType = eCornerType.Square;
            resources.ApplyResources(pbar, "pbar");
            pbar.Name = "pbar";
            //
            // rtbLog
            //
            rtbLog.BackgroundStyle.BorderBottom = eStyleBorderType.Etched;
            rtbLog.BackgroundStyle.BorderLeft = eStyleBorderType.Etched;
            rtbLog.BackgroundStyle.BorderRight = eStyleBorderType.Etched;
            rtbLog.BackgroundStyle.BorderTop = eStyleBorderType.Etched;
            rtbLog.BackgroundStyle.Class = "RichTextBoxBorder";
            rtbLog.BackgroundStyle.CornerType = eCornerType.Square;
            resources.ApplyResources(rtbLog, "rtbLog");
            rtbLog.Name = "rtbLog";
            rtbLog.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang3079{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            //
            // DataImportDialog
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(wizard1);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataImportDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            FormClosing += DataImportDialog_FormClosing;
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((ISupportInitialize)integerInput1).EndInit();
            groupBox1.ResumeLayout(false);
            wizard1.ResumeLayout(false);
            wizardPage1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            wizardPage2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Designer

        #region Code

        /// <summary>
        /// These defaults are overwritten from the controls in DoImport before each import.
        /// </summary>
        private int breakAterError = 100;
        private char comment = '#';
        private string dbName = string.Empty;
        private char fieldEncloser = '\'';
        private char fieldSeperator = ',';
        private Encoding encoding;
        private string[] files;
        private bool hasHaeaders;
        private readonly EventHandler idleHandler;
        private readonly ImageList imgList = new ImageList();
        /// <summary>
        /// The manager lives as long as the dialog, and its events are wired in the constructor and
        /// unwired on close.
        /// </summary>
        private readonly CsvImportManager importManager = new CsvImportManager();
        private readonly string tableName = string.Empty;
        private readonly IMessageService ims;
        private readonly DatabaseProvider provider;
        #endregion Code
    }
}
