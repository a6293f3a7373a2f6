/*
 * Manages the files of one GridFS bucket on a MongoDB connection. The list is filled by querying
 * the bucket's files collection for filename values. Add Files, Export and Delete hand file names
 * to GFSManager.DoGSFWork. The manager's events are marshalled to the UI thread and written to the
 * log box, and a Finished status triggers a reload of the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.GridFS;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.GridFS
{
    /// <summary>
    /// Files of a GridFS bucket: add files, export or delete the selected ones, through GFSManager.
    /// </summary>
    public class GFSManagerControl : BaseWorkControlWin
    {
        /// <summary>
        /// Holds the bucket name, typed by the user or taken from the explorer hint; fs is the
        /// default GridFS bucket name.
        /// </summary>
        private readonly TextBox bucketText = new TextBox { Width = 200, Text = "fs" };
        /// <summary>
        /// Extended multi-select lets Export and Delete work on several files at once.
        /// </summary>
        private readonly ListBox fileList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        private readonly TextBox logText = new TextBox { Dock = DockStyle.Bottom, Height = 90, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private GFSManager manager;

        public GFSManagerControl()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(new Label { Text = "Bucket", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(bucketText);
            AddButton(bar, "Refresh", delegate { RefreshFiles(); });
            AddButton(bar, "Add Files", delegate { AddFiles(); });
            AddButton(bar, "Export", delegate { ExportFiles(); });
            AddButton(bar, "Delete", delegate { Run(null, Operator.Delete); });
            Controls.Add(fileList);
            Controls.Add(logText);
            Controls.Add(bar);
        }

        private static void AddButton(Control bar, string text, EventHandler click)
        {
            var button = new Button { Text = text };
            button.Click += click;
            bar.Controls.Add(button);
        }

        /// <summary>
        /// The hint is the collection picked in the explorer; its name is the bucket.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var dbo = hint as DbObject;
            if (dbo != null)
                bucketText.Text = dbo.Name.EndsWith(".files") ? dbo.Name.Substring(0, dbo.Name.Length - 6) : dbo.Name;
            // DbProvider must be a MongoProvider, because any other provider makes this cast
            // throw.
            manager = new GFSManager((MongoProvider)DbProvider);
            manager.OnEvent += (sender, step, msg, status) =>
            {
                // Manager events may arrive off the UI thread, so they are queued onto it before
                // they touch the log or the list.
                if (InvokeRequired)
                    BeginInvoke(new Action(() => Report(msg, status)));
                else
                    Report(msg, status);
            };
            RefreshFiles();
        }

        private void Report(string msg, GFSManager.Status status)
        {
            if (!string.IsNullOrEmpty(msg))
                logText.AppendText(msg + Environment.NewLine);
            // Only the Finished status reloads the list, so added or deleted files show up once an
            // operation ends.
            if (status == GFSManager.Status.Finished)
                RefreshFiles();
        }

        public void RefreshFiles()
        {
            fileList.Items.Clear();
            try
            {
                // The query text is built from the bucket box, so bucket fs gives
                // db.fs.files.find({}). Rows without a filename column add nothing.
                foreach (System.Data.DataRow row in DbProvider.ExecuteQuery("db." + bucketText.Text + ".files.find({})").Rows)
                    if (row.Table.Columns.Contains("filename"))
                        fileList.Items.Add(row["filename"].ToString());
            }
            catch (Exception ex)
            {
                // A failed query leaves the list empty, since it was cleared first, and only
                // writes the message to the log.
                logText.AppendText(ex.Message + Environment.NewLine);
            }
        }

        private void AddFiles()
        {
            using (var dlg = new OpenFileDialog { Multiselect = true })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    manager.DoGSFWork(bucketText.Text, dlg.FileNames, null, true, Operator.Add);
        }

        private void ExportFiles()
        {
            using (var dlg = new FolderBrowserDialog())
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Run(dlg.SelectedPath, Operator.Export);
        }

        private void Run(string folder, Operator op)
        {
            var files = new List<string>();
            foreach (var item in fileList.SelectedItems)
                files.Add(item.ToString());
            // With nothing selected, Export and Delete do nothing.
            if (files.Count > 0)
                manager.DoGSFWork(bucketText.Text, files.ToArray(), folder, true, op);
        }
    }
}
