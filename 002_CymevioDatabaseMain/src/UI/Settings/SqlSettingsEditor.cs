/*
 * A settings page that edits an EditorSettings object in place. The constructor copies its values
 * into four check boxes and two labels, and each check-box change or font choice writes straight
 * back to that same object. Nothing is buffered, so the caller's EditorSettings reflects each
 * change as soon as it is made. Fonts are chosen through a FontDialog, and both its Apply button
 * and its OK result go through setFont.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Framework.Settings;
using Cymevio.Framework;

namespace Cymevio.Database.Main.UI.Settings {
    public class SqlSettingsEditor : BaseSettings {
        #region Fields
        private IContainer components;
        private Label _intendWidthLabel;
        private Label _fontNameLabel;
        private ButtonX _fontButton;
        /// <summary>
        /// A label, not a text box; it shows the current font name.
        /// </summary>
        private Label _fontNameTextBox;
        /// <summary>
        /// A label showing the current font point size.
        /// </summary>
        private Label _intendWidthTextBox;
        private CheckBox _showEndTextMarkersCheckBox;
        private CheckBox _showSpacesCheckBox;
        private CheckBox _toolTabsCheckBox;
        private CheckBox _showLineNumbersCheckBox;
        private Label label1;
        private GroupBox groupBox1;
        /// <summary>
        /// Held by reference from the constructor and changed directly by every handler.
        /// </summary>
        private EditorSettings _editorSettings;
        #endregion

        #region Code
        #region Construction and Destruction

        // Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //Adding components
        private void InitializeComponent() {
            this._intendWidthLabel = new System.Windows.Forms.Label();
            this._fontNameLabel = new System.Windows.Forms.Label();
            this._fontButton = new DevComponents.DotNetBar.ButtonX();
            this._fontNameTextBox = new System.Windows.Forms.Label();
            this._intendWidthTextBox = new System.Windows.Forms.Label();
            this._showEndTextMarkersCheckBox = new System.Windows.Forms.CheckBox();
            this._showSpacesCheckBox = new System.Windows.Forms.CheckBox();
            this._toolTabsCheckBox = new System.Windows.Forms.CheckBox();
            this._showLineNumbersCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _intendWidthLabel
            // 
            this._intendWidthLabel.AutoSize = true;
            this._intendWidthLabel.Location = new System.Drawing.Point(6, 25);
            this._intendWidthLabel.Name = "_intendWidthLabel";
            this._intendWidthLabel.Size = new System.Drawing.Size(31, 13);
            this._intendWidthLabel.TabIndex = 0;
            this._intendWidthLabel.Text = "Size:";
            // 
            // _fontNameLabel
            // 
            this._fontNameLabel.AutoSize = true;
            this._fontNameLabel.Location = new System.Drawing.Point(6, 54);
            this._fontNameLabel.Name = "_fontNameLabel";
            this._fontNameLabel.Size = new System.Drawing.Size(54, 13);
            this._fontNameLabel.TabIndex = 1;
            this._fontNameLabel.Text = "Font name:";
            // 
            // _fontButton
            // 
            this._fontButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._fontButton.Location = new System.Drawing.Point(169, 25);
            this._fontButton.Name = "_fontButton";
            this._fontButton.Size = new System.Drawing.Size(95, 27);
            this._fontButton.TabIndex = 2;
            this._fontButton.Text = "Select...";
            this._fontButton.Click += new System.EventHandler(this._fontButton_Click);
            // 
            // _fontNameTextBox
            // 
            this._fontNameTextBox.AutoSize = true;
            this._fontNameTextBox.Location = new System.Drawing.Point(48, 25);
            this._fontNameTextBox.Name = "_fontNameTextBox";
            this._fontNameTextBox.Size = new System.Drawing.Size(16, 13);
            this._fontNameTextBox.TabIndex = 4;
            this._fontNameTextBox.Text = "...";
            // 
            // _intendWidthTextBox
            // 
            this._intendWidthTextBox.AutoSize = true;
            this._intendWidthTextBox.Location = new System.Drawing.Point(71, 54);
            this._intendWidthTextBox.Name = "_intendWidthTextBox";
            this._intendWidthTextBox.Size = new System.Drawing.Size(16, 13);
            this._intendWidthTextBox.TabIndex = 5;
            this._intendWidthTextBox.Text = "...";
            // 
            // _showEndTextMarkersCheckBox
            // 
            this._showEndTextMarkersCheckBox.AutoSize = true;
            this._showEndTextMarkersCheckBox.Location = new System.Drawing.Point(6, 127);
            this._showEndTextMarkersCheckBox.Name = "_showEndTextMarkersCheckBox";
            this._showEndTextMarkersCheckBox.Size = new System.Drawing.Size(80, 17);
            this._showEndTextMarkersCheckBox.TabIndex = 6;
            this._showEndTextMarkersCheckBox.Text = "Show Tabs";
            this._showEndTextMarkersCheckBox.UseVisualStyleBackColor = true;
            this._showEndTextMarkersCheckBox.CheckedChanged += new System.EventHandler(this._showEndTextMarkersCheckBox_CheckedChanged);
            // 
            // _showSpacesCheckBox
            // 
            this._showSpacesCheckBox.AutoSize = true;
            this._showSpacesCheckBox.Location = new System.Drawing.Point(6, 159);
            this._showSpacesCheckBox.Name = "_showSpacesCheckBox";
            this._showSpacesCheckBox.Size = new System.Drawing.Size(92, 17);
            this._showSpacesCheckBox.TabIndex = 7;
            this._showSpacesCheckBox.Text = "Show Spaces";
            this._showSpacesCheckBox.UseVisualStyleBackColor = true;
            this._showSpacesCheckBox.CheckedChanged += new System.EventHandler(this._showSpacesCheckBox_CheckedChanged);
            // 
            // _toolTabsCheckBox
            // 
            this._toolTabsCheckBox.AutoSize = true;
            this._toolTabsCheckBox.Location = new System.Drawing.Point(6, 192);
            this._toolTabsCheckBox.Name = "_toolTabsCheckBox";
            this._toolTabsCheckBox.Size = new System.Drawing.Size(118, 17);
            this._toolTabsCheckBox.TabIndex = 8;
            this._toolTabsCheckBox.Text = "Show End of Lines";
            this._toolTabsCheckBox.UseVisualStyleBackColor = true;
            this._toolTabsCheckBox.CheckedChanged += new System.EventHandler(this._toolTabsCheckBox_CheckedChanged);
            // 
            // _showLineNumbersCheckBox
            // 
            this._showLineNumbersCheckBox.AutoSize = true;
            this._showLineNumbersCheckBox.Location = new System.Drawing.Point(6, 226);
            this._showLineNumbersCheckBox.Name = "_showLineNumbersCheckBox";
            this._showLineNumbersCheckBox.Size = new System.Drawing.Size(121, 17);
            this._showLineNumbersCheckBox.TabIndex = 9;
            this._showLineNumbersCheckBox.Text = "Show Line Numbers";
            this._showLineNumbersCheckBox.UseVisualStyleBackColor = true;
            this._showLineNumbersCheckBox.CheckedChanged += new System.EventHandler(this._showLineNumbersCheckBox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(444, 23);
            this.label1.TabIndex = 10;
            this.label1.Text = "SQL Editor Settings";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._intendWidthLabel);
            this.groupBox1.Controls.Add(this._fontNameLabel);
            this.groupBox1.Controls.Add(this._fontButton);
            this.groupBox1.Controls.Add(this._fontNameTextBox);
            this.groupBox1.Controls.Add(this._intendWidthTextBox);
            this.groupBox1.Location = new System.Drawing.Point(6, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(270, 79);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Font";
            // 
            // SqlSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._showLineNumbersCheckBox);
            this.Controls.Add(this._toolTabsCheckBox);
            this.Controls.Add(this._showSpacesCheckBox);
            this.Controls.Add(this._showEndTextMarkersCheckBox);
            this.Name = "SqlSettingsEditor";
            this.Size = new System.Drawing.Size(450, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Initialization
        // Construction
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="es">The Editor settings.</param>
        public SqlSettingsEditor( EditorSettings es) {
            InitializeComponent();
            // Assigned before any Checked property is set, because setting Checked to a new value
            // fires CheckedChanged, whose handlers write to _editorSettings and would throw on
            // null.
            _editorSettings = es;
            // By code, _toolTabsCheckBox holds ShowEOLMarkers and _showEndTextMarkersCheckBox
            // holds ShowTabs, so the field names do not match their settings.
            _toolTabsCheckBox.Checked = es.ShowEOLMarkers;
            _showLineNumbersCheckBox.Checked = es.ShowLineNumbers;
            _showSpacesCheckBox.Checked = es.ShowSpaces;
            _showEndTextMarkersCheckBox.Checked = es.ShowTabs;
            _fontNameTextBox.Text = es.Font.Name;
            // Size is a float, so a 9.75-point font shows as 9.75 in the current culture's number
            // format.
            _intendWidthTextBox.Text = es.Font.Size.ToString();
        }

        #endregion

        #region Events

        private void _fontButton_Click( object sender, EventArgs e ) {
            using (var form = new FontDialog()) {
                form.ShowApply = true;
                // With ShowApply on, each Apply click updates the settings while the dialog stays
                // open.
                form.Apply += form_Apply;
                // OK applies the font again; Cancel skips setFont but keeps any font already
                // applied with Apply.
                if (form.ShowDialog() != DialogResult.Cancel) {
                    setFont( form );
                }
            }
        }

        private void form_Apply( object sender, EventArgs e ) {
            // The sender is the FontDialog that raised Apply, so the cast holds for this
            // subscription.
            setFont( (FontDialog)sender );
        }

        private void setFont( FontDialog d) {
            _editorSettings.Font = d.Font;
            _fontNameTextBox.Text = d.Font.Name;
            _intendWidthTextBox.Text = d.Font.Size.ToString();
        }

        private void _showEndTextMarkersCheckBox_CheckedChanged( object sender, EventArgs e ) {
            _editorSettings.ShowTabs = _showEndTextMarkersCheckBox.Checked;
        }
        private void _showSpacesCheckBox_CheckedChanged( object sender, EventArgs e ) {
            _editorSettings.ShowSpaces = _showSpacesCheckBox.Checked;
        }
        private void _toolTabsCheckBox_CheckedChanged( object sender, EventArgs e ) {
            _editorSettings.ShowEOLMarkers = _toolTabsCheckBox.Checked;
        }
        /// <summary>
        /// Show line numbers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _showLineNumbersCheckBox_CheckedChanged( object sender, EventArgs e ) {
            _editorSettings.ShowLineNumbers = _showLineNumbersCheckBox.Checked;
        }

#endregion

#endregion
    }
}
