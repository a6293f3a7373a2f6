/*
 * Modal dialog for editing the list of field names held in a TreeFilterSettings and applying it to
 * an ITreeDataView. Show builds the form, sets ims, calls Init and then shows it as a dialog; Init
 * fills the list view from FilteredFields. The user adds typed names or removes rows. Apply writes
 * every listed name back into the same settings object and asks the view to refilter. Init must
 * run before Apply, because Apply uses the settings and view that Init stores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Util;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class DataTreeViewFilterForm : Form
    {
        /// <summary>
        /// Set only by Init; Apply replaces this object's FilteredFields rather than making a copy.
        /// </summary>
        TreeFilterSettings filterSet;
        ITreeDataView idataView;
        /// <summary>
        /// Set by Show before Init; used for error dialogs and for opening files, so a form built
        /// directly needs it set first.
        /// </summary>
        public IMessageService ims;

        private System.ComponentModel.IContainer components;
        private ButtonX btnOk;
        private ButtonX btnCancel;
        private ButtonItem btnCheck;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private ButtonItem btnOpen;
        private ButtonItem btnSave;
        private ButtonItem btnUncheck;
        private ListViewEx lvCOlumns;
        private System.Windows.Forms.ColumnHeader chField;
        private TextBoxX textBoxX1;
        private ButtonX btnAddField;
        private ButtonX btnRemove;
        private ButtonX btnRemoveAll;
        private LineSperator lineSperator1;

        public DataTreeViewFilterForm()
        {
            InitializeComponent();   
        }

        /// <summary>
        /// The using block disposes the form once ShowDialog returns. Changes reach the caller only
        /// through filterSet, and only after a successful Apply.
        /// </summary>
        public static void Show(Control parent, IMessageService ims, ITreeDataView idataView, TreeFilterSettings filterSet)
        {
            using (DataTreeViewFilterForm frm = new DataTreeViewFilterForm())
            {
                frm.ims = ims;
                frm.Init(idataView, filterSet);    
                frm.ShowDialog(parent);
            }
        }

        public void Init(ITreeDataView idataView, TreeFilterSettings filterSet)
        {           
            this.idataView = idataView;
            this.filterSet = filterSet;

            try
            {
                // BeginUpdate and EndUpdate sit in try/finally, so redrawing resumes even if
                // reading FilteredFields throws.
                lvCOlumns.BeginUpdate();
                foreach (string clmn in filterSet.FilteredFields)
                {
                    AddItem(clmn);
                }
            }
            finally
            {
                lvCOlumns.EndUpdate();
            }

            InitFilterExpressions();            
        }

        /// <summary>
        /// Name is set to the text so that Ckeck can match rows by Name. Existing rows are not
        /// checked, so the same name can be added twice and both copies are written back.
        /// </summary>
        void AddItem(string name)
        {            
            ListViewItem lviOrg = new ListViewItem(name);
            lviOrg.Name = name;
            lvCOlumns.Items.Add(lviOrg);
        }

        void InitFilterExpressions()
        {           
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            Ckeck(null, true);
        }

        private void btnUncheck_Click(object sender, EventArgs e)
        {
            Ckeck(null, false);
        }

        /// <summary>
        /// A null or empty filter gives every row the value of check. Otherwise check is ignored
        /// and rows are checked only when their Name is in the filter. Example: filter ["A"] with
        /// rows A and B leaves A checked and B unchecked.
        /// </summary>
        void Ckeck(List<string> filter, bool check)
        {           
            foreach (ListViewItem lvi in lvCOlumns.Items)
            {
                if (filter == null || filter.Count == 0)
                {
                    lvi.Checked = check;
                    continue;
                }

                if (filter.Contains(lvi.Name))
                {
                    lvi.Checked = true;
                }
                else
                {
                    lvi.Checked = false;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Every row's Name is collected in list order, whether or not the row is checked.
                List<string> lstOrgFields = new List<string>();
                foreach (ListViewItem lvi in lvCOlumns.Items)
                {
                    lstOrgFields.Add(lvi.Name);
                }

                // FilteredFields is replaced before FilterDataView runs. If that call throws, the
                // settings keep the new list and the form stays open with the error shown.
                filterSet.FilteredFields = lstOrgFields;

                idataView.FilterDataView(filterSet);

                Close();
            }
            catch (Exception exp)
            {
                ims.ShowErrorDialog(exp.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }       

        private void btnOpen_Click(object sender, EventArgs e)
        {
            FilterExpressions exp = SerializationHelper.OpenData<FilterExpressions>(ims, "Filter Experession File (*.filterexp)|*.filterexp|All files (*.*)|*.*");
            // When OpenData returns null, the method returns before InitFilterExpressions.
            if (exp == null)
            {
                return;
            }

            InitFilterExpressions();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {           
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed.
            if (lvCOlumns.SelectedItems.Count > 0)
            {
                lvCOlumns.SelectedItems[0].Remove();
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            // After this, Apply writes an empty list to FilteredFields.
            lvCOlumns.Items.Clear();
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            AddItem(textBoxX1.Text);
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
            this.btnOpen = new ButtonItem();
            this.btnSave = new ButtonItem();
            this.btnCheck = new ButtonItem();
            this.btnUncheck = new ButtonItem();
            this.btnOk = new ButtonX();
            this.btnCancel = new ButtonX();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            this.lvCOlumns = new ListViewEx();
            this.chField = new System.Windows.Forms.ColumnHeader();
            this.textBoxX1 = new TextBoxX();
            this.btnAddField = new ButtonX();
            this.btnRemove = new ButtonX();
            this.btnRemoveAll = new ButtonX();
            this.lineSperator1 = new LineSperator();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Image = Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Text = "Check All";
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
            // 
            // btnUncheck
            // 
            this.btnUncheck.Name = "btnUncheck";
            this.btnUncheck.Text = "Uncheck All";
            this.btnUncheck.Click += new EventHandler(this.btnUncheck_Click);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = AccessibleRole.PushButton;
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOk.Location = new Point(157, 388);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(85, 26);
            this.btnOk.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Apply";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new Point(258, 388);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 26);
            this.btnCancel.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "Column";
            this.columnHeader1.Width.Absolute = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "Column";
            this.columnHeader2.Width.Absolute = 150;
            // 
            // lvCOlumns
            // 
            this.lvCOlumns.Border.Class = "ListViewBorder";
            this.lvCOlumns.Border.CornerType = eCornerType.Square;
            this.lvCOlumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chField});
            this.lvCOlumns.DisabledBackColor = Color.Empty;
            this.lvCOlumns.Location = new Point(12, 65);
            this.lvCOlumns.Name = "lvCOlumns";
            this.lvCOlumns.Size = new Size(230, 300);
            this.lvCOlumns.TabIndex = 3;
            this.lvCOlumns.UseCompatibleStateImageBehavior = false;
            this.lvCOlumns.View = View.Details;
            // 
            // chField
            // 
            this.chField.Text = "Field";
            this.chField.Width = 180;
            // 
            // textBoxX1
            // 
            this.textBoxX1.Border.Class = "TextBoxBorder";
            this.textBoxX1.Border.CornerType = eCornerType.Square;
            this.textBoxX1.Location = new Point(12, 15);
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.Size = new Size(230, 20);
            this.textBoxX1.TabIndex = 4;
            // 
            // btnAddField
            // 
            this.btnAddField.AccessibleRole = AccessibleRole.PushButton;
            this.btnAddField.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAddField.Location = new Point(248, 15);
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.Size = new Size(75, 23);
            this.btnAddField.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnAddField.TabIndex = 5;
            this.btnAddField.Text = "Add";
            this.btnAddField.Click += new EventHandler(this.btnAddField_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new Point(248, 65);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.buttonX2_Click);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemoveAll.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemoveAll.Location = new Point(248, 94);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new Size(75, 23);
            this.btnRemoveAll.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnRemoveAll.TabIndex = 7;
            this.btnRemoveAll.Text = "Remove All";
            this.btnRemoveAll.Click += new EventHandler(this.buttonX3_Click);
            // 
            // lineSperator1
            // 
            this.lineSperator1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lineSperator1.Location = new Point(2, 380);
            this.lineSperator1.MaximumSize = new Size(2000, 2);
            this.lineSperator1.MinimumSize = new Size(0, 2);
            this.lineSperator1.Name = "lineSperator1";
            this.lineSperator1.Size = new Size(351, 2);
            this.lineSperator1.TabIndex = 8;
            // 
            // DataTreeViewFilterForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(358, 426);
            this.Controls.Add(this.lineSperator1);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddField);
            this.Controls.Add(this.textBoxX1);
            this.Controls.Add(this.lvCOlumns);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "DataTreeViewFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Data View Filter ";
            this.ResumeLayout(false);
        }
    }
}
