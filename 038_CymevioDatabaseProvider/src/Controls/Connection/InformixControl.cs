/*
 * Lays out seven labeled text boxes for an Informix connection and keeps them in step with one
 * InformixConnectionInfo. EditData parses a connection string into it and shows its values.
 * SetConnectionString copies the boxes back, builds the info's connection string and publishes the
 * same object as ConnectionInfo. ValidateConnection requires host and server before the database
 * check.
 */
using System.Windows.Forms;
using Cymevio.Database.Provider.Data.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// Settings of an Informix connection: host, service (port), server, protocol, database and
    /// login.
    /// </summary>
    public class InformixControl : BaseControl
    {
        /// <summary>
        /// Protocol and service start as onsoctcp and 9088, so a new control shows them before any
        /// connection string is loaded.
        /// </summary>
        private readonly InformixConnectionInfo info = new InformixConnectionInfo { Protocol = "onsoctcp", Service = "9088" };
        private readonly TextBox tbHost = new TextBox();
        private readonly TextBox tbService = new TextBox();
        private readonly TextBox tbServer = new TextBox();
        private readonly TextBox tbProtocol = new TextBox();
        private readonly TextBox tbDatabase = new TextBox();
        private readonly TextBox tbUsername = new TextBox();
        private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };

        public InformixControl()
        {
            int y = 10;
            // Each label sits at x=10 and its box at x=115, 250 wide; rows step down 28 pixels
            // from y=10, so the seventh row, Password, is at y=178.
            foreach (var row in new[] { new { Label = "Host:", Box = tbHost }, new { Label = "Service (Port):", Box = tbService }, new { Label = "Server:", Box = tbServer }, new { Label = "Protocol:", Box = tbProtocol }, new { Label = "Database:", Box = tbDatabase }, new { Label = "Username:", Box = tbUsername }, new { Label = "Password:", Box = tbPassword } })
            {
                Controls.Add(new Label { Text = row.Label, Left = 10, Top = y + 3, Width = 100 });
                row.Box.SetBounds(115, y, 250, 20);
                Controls.Add(row.Box);
                y += 28;
            }
            ShowInfo();
        }

        private void ShowInfo()
        {
            tbHost.Text = info.Host;
            tbService.Text = info.Service;
            tbServer.Text = info.Server;
            tbProtocol.Text = info.Protocol;
            tbDatabase.Text = info.DatabaseName;
            tbUsername.Text = info.Username;
            tbPassword.Text = info.Password;
        }

        public override void EditData(string connString, bool useSSH, string sshConStr)
        {
            info.FromConnectionString(connString);
            ShowInfo();
        }

        public override void SetConnectionString()
        {
            info.Host = tbHost.Text;
            info.Service = tbService.Text;
            info.Server = tbServer.Text;
            info.Protocol = tbProtocol.Text;
            info.DatabaseName = tbDatabase.Text;
            info.Username = tbUsername.Text;
            info.Password = tbPassword.Text;
            // Runs only after every box is copied, so the string reflects the edits;
            // ConnectionInfo then refers to the object this control keeps and reuses.
            info.ToConnectionString();
            ConnectionInfo = info;
        }

        public override bool ValidateConnection()
        {
            // Only host and server are required here; the database name is left to
            // ValidateDatabase.
            if (tbHost.Text.Length == 0 || tbServer.Text.Length == 0)
            {
                ShowErroDialog("Host and server fields can't be empty.");
                return false;
            }
            return ValidateDatabase(tbDatabase.Text);
        }
    }
}
