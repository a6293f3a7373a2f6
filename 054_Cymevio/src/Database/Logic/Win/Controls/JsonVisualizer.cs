/*
 * Shows data as text in a hosted WPF JsonViewer, rtb, under a toolbar. VisualizeData turns its
 * input into a string and loads it: byte arrays are decoded as UTF-8, MySqlDateTime goes through
 * Convert.ToString, and anything else through ToString. VisualizeDataAsJson first serializes an
 * object with indented formatting. The toolbar handlers save, copy, expand and collapse the
 * viewer's text, and report failures through ims, which VisualizeData sets.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Visualzer;

namespace Cymevio.Database.Logic.Win.Controls
{
    public partial class JsonVisualizer : BaseVisualizer, IDataVisualizer
    {
        public JsonVisualizer()
        {
            InitializeComponent();
        }

        public void VisualizeData(object data, IMessageService ims)
        {
            // Returns without loading anything on null, so the viewer keeps its previous content.
            if (data == null) return;
            try
            {
                // Stores the service so later toolbar handlers report errors through the same one.
                this.ims = ims;

                byte[] byteData = data as byte[];
                string tdata = "";
                if (byteData != null)
                {
                    tdata = System.Text.Encoding.UTF8.GetString(byteData);
                }
                else if (data.GetType().Name == "MySqlDateTime")
                {
                    // The type is matched by its name string, so this file needs no reference to
                    // the MySQL type itself.
                    tdata = Convert.ToString(data);
                }
                else 
                    tdata = data.ToString();
                rtb.Load(tdata);
            }
            catch (Exception ex)
            {
                // Any failure while decoding or loading is shown through the passed-in service,
                // not rethrown.
                ims.ShowErrorDialog(ex);
            }
        }

        public void VisualizeDataAsJson(object data)
        {
            // Indented formatting puts each property on its own indented line, so new { a = 1 }
            // becomes a three-line block.
            string text = JsonConvert.SerializeObject(data, Formatting.Indented);

            rtb.Load(text);
        }

        public void VisualizeDataAsJson(string text)
        {
            // Loads the string as given, without serializing or checking it first.
            rtb.Load(text);
        }

        public void VisualizeData(DataTable table)
        {
        }

        public void ClearText()
        {

        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                Common.IO.FileUtility.SaveFile(rtb.Text);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            // Skips the clipboard when the viewer is empty, since there is nothing to copy.
            if (!string.IsNullOrEmpty(rtb.Text))
            {
                try
                {
                    Clipboard.SetText(rtb.Text);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }

            }
        }

        private void btnHtmlView_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once the modal ShowDialog returns.
            using (WebVisualizerDialog vdg = new WebVisualizerDialog())
            {
                vdg.VisualizeText(rtb.Text, ims);
                vdg.ShowDialog(this);
            }
        }

        public void VisualizeData(Dictionary<string, List<double>> dataList)
        {

        }

        public void ClearVisulizer()
        {

        }

        private void buttonItem1_Click(object sender, EventArgs e)
        {
            // Passing true expands the viewer's items; the Collapse handler below passes false.
            rtb.ToggleItems(true);
        }

        private void buttonItem2_Click(object sender, EventArgs e)
        {
            rtb.ToggleItems(false);
        }
    }
}
