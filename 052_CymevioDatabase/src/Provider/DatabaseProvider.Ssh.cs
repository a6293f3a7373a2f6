using System;
using System.Data.Common;
using System.Linq;
using System.Net.Sockets;
using Cymevio.Database.Objects.Connection;
using Renci.SshNet;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// SSH tunnels: SSHConnect opens a tunnel from a local port through the SSH server to the
    /// database; Connect then points the connection string at the local end; Disconnect closes
    /// the tunnel.
    /// </summary>
    public abstract partial class DatabaseProvider
    {
        private SshClient sshClient;
        private ForwardedPortLocal sshForward;

        /// <summary>
        /// The tunnel is open.
        /// </summary>
        public bool IsTunnelOpen => sshForward != null && sshForward.IsStarted;

        /// <summary>
        /// The local port the tunnel listens on (0 while there is none).
        /// </summary>
        public int TunnelPort => IsTunnelOpen ? (int)sshForward.BoundPort : 0;

        /// <summary>
        /// Opens the tunnel the SSH connection string describes (see SshConnectionString).
        /// hostName is the database's host as the SSH server reaches it, used when the SSH
        /// connection names no RemoteHost.
        /// </summary>
        public virtual bool SSHConnect(string sshConnectionString, string hostName)
        {
            CloseTunnel();
            var ssh = new SshConnectionString(sshConnectionString);
            if (ssh.Host.Length == 0 || ssh.Username.Length == 0)
                throw new ArgumentException("The SSH connection needs a host and a username.");
            if (ssh.RemotePort <= 0)
                throw new ArgumentException("The SSH connection names no database port.");
            AuthenticationMethod auth = ssh.UseKeyFile
                ? new PrivateKeyAuthenticationMethod(ssh.Username, ssh.PassPhrase.Length > 0 ? new PrivateKeyFile(ssh.KeyFile, ssh.PassPhrase) : new PrivateKeyFile(ssh.KeyFile))
                : (AuthenticationMethod)new PasswordAuthenticationMethod(ssh.Username, ssh.Password);
            var client = new SshClient(new ConnectionInfo(ssh.Host, ssh.Port, ssh.Username, auth));
            try
            {
                client.Connect();
                var remoteHost = ssh.RemoteHost.Length > 0 ? ssh.RemoteHost : (string.IsNullOrEmpty(hostName) ? "127.0.0.1" : hostName);
                var forward = new ForwardedPortLocal("127.0.0.1", (uint)Math.Max(0, ssh.LocalPort), remoteHost, (uint)ssh.RemotePort);
                client.AddForwardedPort(forward);
                try
                {
                    forward.Start();
                }
                catch (SocketException) when (ssh.LocalPort > 0)
                {
                    // The chosen local port is taken: any free port will do.
                    client.RemoveForwardedPort(forward);
                    forward = new ForwardedPortLocal("127.0.0.1", 0, remoteHost, (uint)ssh.RemotePort);
                    client.AddForwardedPort(forward);
                    forward.Start();
                }
                sshClient = client;
                sshForward = forward;
                return true;
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Closes the tunnel, if one is open.
        /// </summary>
        public void CloseTunnel()
        {
            try
            {
                if (sshForward != null && sshForward.IsStarted)
                    sshForward.Stop();
                sshClient?.Disconnect();
            }
            finally
            {
                sshForward?.Dispose();
                sshClient?.Dispose();
                sshForward = null;
                sshClient = null;
            }
        }

        /// <summary>
        /// The connection string pointed at the tunnel's local end: the host key becomes the local
        /// address and the port key the tunnel's port. Engines whose strings name the server
        /// otherwise override it.
        /// </summary>
        protected virtual string TunnelConnectionString(string connectionString, string host, int port)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var hostKey = new[] { "Server", "Host", "Data Source", "DataSource", "Address", "Addr" }.FirstOrDefault(builder.ContainsKey) ?? "Server";
            builder[hostKey] = host;
            var portKey = new[] { "Port", "Port Number" }.FirstOrDefault(builder.ContainsKey) ?? "Port";
            builder[portKey] = port;
            return builder.ConnectionString;
        }
    }
}
