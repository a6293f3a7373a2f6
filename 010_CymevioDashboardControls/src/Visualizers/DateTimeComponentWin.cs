/*
 * Hosts one DateTimePicker anchored to the top, left and right edges, so the picker widens as the
 * control is resized; the control exposes no value or events of its own.
 */
using System.Windows.Forms;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class DateTimeComponentWin : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker dateTimePicker;

        public DateTimeComponentWin()
        {
            InitializeComponent();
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
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker.Location = new System.Drawing.Point(3, 3);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(276, 20);
            this.dateTimePicker.TabIndex = 0;
            // 
            // DateTimeComponentWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Name = "DateTimeComponentWin";
            this.Size = new System.Drawing.Size(282, 28);
            this.ResumeLayout(false);
        }
    }
}
