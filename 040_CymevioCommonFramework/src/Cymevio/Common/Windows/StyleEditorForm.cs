/*
 * Dialog whose three buttons each open a standard picker, preloaded with the editor's current font
 * or colour. Each choice is applied to the editor at once; the dialog has no OK or Cancel of its
 * own.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// Edits how the editor shows text: its font, text colour and background colour.
    /// </summary>
    public class StyleEditorForm : Form
    {
        private readonly SyntaxEditor editor;

        public StyleEditorForm(SyntaxEditor editor)
        {
            this.editor = editor;
            Text = "Highlighting Style";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 60);
            var btnFont = new Button { Text = "Font...", Left = 10, Top = 15, Width = 85 };
            var btnFore = new Button { Text = "Text Color...", Left = 105, Top = 15, Width = 85 };
            var btnBack = new Button { Text = "Background...", Left = 200, Top = 15, Width = 90 };
            btnFont.Click += btnFont_Click;
            // The lambdas use the constructor parameter, the same editor the field holds.
            btnFore.Click += (s, e) => editor.ForeColor = PickColor(editor.ForeColor);
            btnBack.Click += (s, e) => editor.BackColor = PickColor(editor.BackColor);
            Controls.AddRange(new Control[] { btnFont, btnFore, btnBack });
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // The font dialog starts with the editor's current font.
            using (var dlg = new FontDialog { Font = editor.Font })
            {
                // A cancelled dialog leaves editor.Font as it was.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    editor.Font = dlg.Font;
            }
        }

        /// <summary>
        /// Returns the given colour when the dialog is cancelled, so the handlers' assignments
        /// leave the editor's colour unchanged.
        /// </summary>
        private System.Drawing.Color PickColor(System.Drawing.Color color)
        {
            using (var dlg = new ColorDialog { Color = color })
                return dlg.ShowDialog(this) == DialogResult.OK ? dlg.Color : color;
        }
    }
}
