/*
 * Builds the SSH tunnel page: a check box on the control itself switches a panel of host, port,
 * account, authentication and forwarding inputs on or off. The owner fills it with SetPorts and
 * SetSSHConnection, reads it back as one string with GetSSHConnection, and calls
 * ValidateConnection before using it. Enabler derives every enabled state from the check box and
 * the radio buttons, running from their events and again at the end of the constructor and of
 * SetSSHConnection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// The SSH tunnel page of a connection panel. Its values are kept as an SshConnectionString
    /// (Host, Port, Username, Password or KeyFile and PassPhrase, LocalPort, RemotePort,
    /// RemoteHost) next to the database's connection string.
    /// </summary>
    public class SSHConnectionControl : UserControl
    {
        /// <summary>
        /// Added to the control itself rather than to the settings panel, so it stays usable while
        /// Enabler disables that panel.
        /// </summary>
        private readonly CheckBox cbUseSSH = new CheckBox { Text = "Connect through an SSH tunnel", AutoSize = true };
        private readonly TextBox tbHost = new TextBox();
        private readonly TextBox tbPort = new TextBox { Text = "22" };
        private readonly TextBox tbUsername = new TextBox();
        /// <summary>
        /// Both radio buttons sit in the settings panel and so form one group; password
        /// authentication is the starting choice.
        /// </summary>
        private readonly RadioButton rbPassword = new RadioButton { Text = "Password", AutoSize = true, Checked = true };
        private readonly RadioButton rbKeyFile = new RadioButton { Text = "Private key file", AutoSize = true };
        private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox tbKeyFile = new TextBox();
        private readonly Button btnKeyFile = new Button { Text = "...", Width = 30 };
        private readonly TextBox tbPassPhrase = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox tbLocalPort = new TextBox();
        private readonly TextBox tbRemoteHost = new TextBox();
        private readonly TextBox tbRemotePort = new TextBox();
        private readonly Panel settings = new Panel();

        public SSHConnectionControl()
        {
            cbUseSSH.SetBounds(10, 10, 300, 20);
            Controls.Add(cbUseSSH);
            settings.SetBounds(0, 35, 560, 290);
            settings.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(settings);
            // Running top offset inside the panel: AddRow adds 28 per row and the radio row adds
            // 26, so host sits at 5, port 33, username 61, radios 89, password 115, key file 143
            // and database port 255.
            int y = 5;
            AddRow("SSH host:", tbHost, ref y);
            AddRow("SSH port:", tbPort, ref y);
            AddRow("Username:", tbUsername, ref y);
            rbPassword.SetBounds(145, y, 100, 20);
            rbKeyFile.SetBounds(255, y, 140, 20);
            settings.Controls.Add(rbPassword);
            settings.Controls.Add(rbKeyFile);
            y += 26;
            AddRow("Password:", tbPassword, ref y);
            // Placed before the key-file row is added, so it reuses that row's y (143, minus one)
            // and sits at x 450, just right of the editor spanning 145 to 445.
            btnKeyFile.SetBounds(450, y - 1, 30, 22);
            settings.Controls.Add(btnKeyFile);
            AddRow("Key file:", tbKeyFile, ref y);
            AddRow("Pass phrase:", tbPassPhrase, ref y);
            AddRow("Local port:", tbLocalPort, ref y);
            AddRow("Database host:", tbRemoteHost, ref y);
            AddRow("Database port:", tbRemotePort, ref y);
            cbUseSSH.CheckedChanged += (s, e) => Enabler();
            // Only rbPassword is subscribed: in one radio group, checking either button changes
            // rbPassword.Checked, so this handler sees both switches.
            rbPassword.CheckedChanged += (s, e) => Enabler();
            btnKeyFile.Click += BtnKeyFile_Click;
            Enabler();
        }

        /// <summary>
        /// The label sits at x 10, nudged 3 pixels down to line up with the 20-high editor at x
        /// 145; y then advances by the row height of 28.
        /// </summary>
        private void AddRow(string label, Control editor, ref int y)
        {
            settings.Controls.Add(new Label { Text = label, Left = 10, Top = y + 3, Width = 130 });
            editor.SetBounds(145, y, 300, 20);
            settings.Controls.Add(editor);
            y += 28;
        }

        private void Enabler()
        {
            settings.Enabled = cbUseSSH.Checked;
            // Inside the panel, the password box follows password mode and the three key-file
            // inputs follow key-file mode; while the panel is disabled they are unusable whatever
            // these values are.
            tbPassword.Enabled = rbPassword.Checked;
            tbKeyFile.Enabled = btnKeyFile.Enabled = tbPassPhrase.Enabled = rbKeyFile.Checked;
        }

        private void BtnKeyFile_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog { Filter = "Private keys (*.pem;*.key;*.ppk;id_*)|*.pem;*.key;*.ppk;id_*|All files (*.*)|*.*" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tbKeyFile.Text = dlg.FileName;
            }
        }

        public bool UseSSH
        {
            get => cbUseSSH.Checked;
            set => cbUseSSH.Checked = value;
        }

        /// <summary>
        /// The local port the tunnel opens and the database's port behind the SSH server.
        /// </summary>
        public void SetPorts(int localPort, int remotePort)
        {
            // Zero or a negative port leaves the box empty instead of showing 0.
            tbLocalPort.Text = localPort > 0 ? localPort.ToString() : string.Empty;
            tbRemotePort.Text = remotePort > 0 ? remotePort.ToString() : string.Empty;
        }

        public void SetSSHConnection(bool useSSH, string sshConStr)
        {
            // Set first, so the flag applies even when the string is missing or rejected and the
            // inputs keep their current text.
            UseSSH = useSSH;
            if (string.IsNullOrEmpty(sshConStr))
                return;
            SshConnectionString ssh;
            try
            {
                ssh = new SshConnectionString(sshConStr);
            }
            catch (ArgumentException)
            {
                return;
            }
            tbHost.Text = ssh.Host;
            tbPort.Text = ssh.Port.ToString();
            tbUsername.Text = ssh.Username;
            tbPassword.Text = ssh.Password;
            tbKeyFile.Text = ssh.KeyFile;
            tbPassPhrase.Text = ssh.PassPhrase;
            rbKeyFile.Checked = ssh.UseKeyFile;
            rbPassword.Checked = !ssh.UseKeyFile;
            // Ports are written only when positive, so values put in earlier by SetPorts stay when
            // the stored string carries none.
            if (ssh.LocalPort > 0)
                tbLocalPort.Text = ssh.LocalPort.ToString();
            if (ssh.RemotePort > 0)
                tbRemotePort.Text = ssh.RemotePort.ToString();
            tbRemoteHost.Text = ssh.RemoteHost;
            // Needed because the assignments above raise CheckedChanged only when a value actually
            // changes.
            Enabler();
        }

        /// <summary>
        /// Unparsable port text falls back to 22 for SSH and to 0 for the forwarded ports. Only the
        /// secret of the chosen authentication is stored, so a password typed before switching to
        /// key-file mode is left out; secrets are kept untrimmed.
        /// </summary>
        public string GetSSHConnection()
        {
            var ssh = new SshConnectionString
            {
                Host = tbHost.Text.Trim(),
                Port = int.TryParse(tbPort.Text, out var port) ? port : 22,
                Username = tbUsername.Text.Trim(),
                LocalPort = int.TryParse(tbLocalPort.Text, out var local) ? local : 0,
                RemotePort = int.TryParse(tbRemotePort.Text, out var remote) ? remote : 0,
                RemoteHost = tbRemoteHost.Text.Trim()
            };
            if (rbKeyFile.Checked)
            {
                ssh.KeyFile = tbKeyFile.Text.Trim();
                ssh.PassPhrase = tbPassPhrase.Text;
            }
            else
                ssh.Password = tbPassword.Text;
            return ssh.ConnectionString;
        }

        /// <summary>
        /// Returns true at once when the tunnel is off. Otherwise checks run in order and the first
        /// failure is shown in a message box: host and username; then the SSH port, which must
        /// parse, and the forwarded ports, which may be empty; then the key file in key-file mode.
        /// File.Exists is false for an empty path, so key-file mode with no file chosen fails too.
        /// </summary>
        public bool ValidateConnection()
        {
            if (!UseSSH)
                return true;
            string error = null;
            if (tbHost.Text.Trim().Length == 0 || tbUsername.Text.Trim().Length == 0)
                error = "SSH host and username can't be empty.";
            else if (!int.TryParse(tbPort.Text, out _) || (tbLocalPort.Text.Length > 0 && !int.TryParse(tbLocalPort.Text, out _)) || (tbRemotePort.Text.Length > 0 && !int.TryParse(tbRemotePort.Text, out _)))
                error = "SSH ports must be numbers.";
            else if (rbKeyFile.Checked && !System.IO.File.Exists(tbKeyFile.Text))
                error = "The key file " + tbKeyFile.Text + " does not exist.";
            if (error == null)
                return true;
            MessageBox.Show(this, error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
