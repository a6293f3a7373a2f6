using System;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Newtonsoft.Json;

namespace Cymevio.Database.Logic.Win.Controls
{
    /// <summary>
    /// Shows a value as text in a read-only box.
    /// </summary>
    public class TextVisualizer : UserControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public TextVisualizer()
        {
            text.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(text);
        }

        // A value that is not text (a tree node's value) is shown by its ToString.
        public void VisualizeData(object tag, IMessageService ims)
        {
            text.Text = System.Convert.ToString(tag) ?? string.Empty;
        }

        // Objects are written as indented JSON.
        public void VisualizeDataAsJson(object resultValue)
        {
            text.Text = resultValue is string s ? s : JsonConvert.SerializeObject(resultValue, Formatting.Indented);
        }

        public void ClearVisulizer()
        {
            text.Text = string.Empty;
        }
    }
}
