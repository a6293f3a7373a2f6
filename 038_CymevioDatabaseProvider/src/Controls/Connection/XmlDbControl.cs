/*
 * Shows one file box with a browse button for an XML database and maps it to and from a connection
 * string of the form Data Source=file;. EditData pulls the path out of a string,
 * SetConnectionString builds a DbConnectionInfo from the box and publishes it, and
 * ValidateConnection only requires the box to be non-empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Provider.Data.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// Settings of an XML database: the file that holds it ("Data Source=file").
    /// </summary>
    public class XmlDbControl : BaseControl
    {
        private readonly DbConnectionInfo info = new DbConnectionInfo();
        private readonly TextBox tbFile = new TextBox();

        public XmlDbControl()
        {
            Controls.Add(new Label { Text = "Database File:", Left = 10, Top = 13, Width = 100 });
            tbFile.SetBounds(115, 10, 250, 20);
            var btnBrowse = new Button { Text = "...", Left = 370, Top = 9, Width = 30 };
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(tbFile);
            Controls.Add(btnBrowse);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // CheckFileExists is off so that a path to a file that does not exist yet can be
            // picked.
            using (var dlg = new OpenFileDialog { Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*", CheckFileExists = false })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tbFile.Text = dlg.FileName;
            }
        }

        public override void EditData(string connString, bool useSSH, string sshConStr)
        {
            const string key = "Data Source=";
            int i = connString.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            // Takes the text after the first Data Source= match, found without regard to case, up
            // to the next semicolon: Data Source=x.xml;Mode=1 gives x.xml. Without the key, the
            // box is cleared.
            tbFile.Text = i < 0 ? string.Empty : connString.Substring(i + key.Length).Split(';')[0];
        }

        public override void SetConnectionString()
        {
            info.DatabaseFile = tbFile.Text;
            // The database name is the file name without its extension, so x.xml gives x.
            info.DatabaseName = Path.GetFileNameWithoutExtension(tbFile.Text);
            info.ConnectionString = "Data Source=" + tbFile.Text + ";";
            ConnectionInfo = info;
        }

        public override bool ValidateConnection()
        {
            if (tbFile.Text.Length == 0)
            {
                ShowErroDialog("Database file can't be empty.");
                return false;
            }
            return true;
        }
    }
}
