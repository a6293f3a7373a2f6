/*
 * Maps the inherited DatabaseName, Username, Password and Host, plus this class's Protocol,
 * Service and Server, onto IfxConnectionStringBuilder keys. The same seven values flow in both
 * directions, so ToConnectionString after FromConnectionString rebuilds an equivalent string for
 * those keys.
 */
namespace Cymevio.Database.Provider.Data.Connection
{
    using IBM.Data.Informix;
    using System.Drawing.Design;
    using Cymevio.Database.Provider.Util;

    public class InformixConnectionInfo:DbConnectionInfo
    {
        #region properties

        string protocol;
        public string Protocol
        {
            set { protocol = value; }
            get { return protocol; }
        }

        string service;

        public string Service
        {
            set { service = value; }
            get { return service; }
        }

        string server;
        public string Server
        {
            set { server = value; }
            get { return server; }
        }
        #endregion
        #region override

        public override void ToConnectionString()
        { 
            // A fresh builder is created on each call, so keys outside these seven values are
            // never carried over.
            IfxConnectionStringBuilder cs = new IfxConnectionStringBuilder();
            cs.Database = DatabaseName;
            cs.UID = Username;
            cs.Pwd = Password;
            cs.Protocol = this.Protocol;
            cs.Service = this.Service;
            cs.Server = Server;
            cs.Host = Host;
            // The builder's ToString yields the assembled key=value text.
            ConnectionString = cs.ToString();
        }

        public override void FromConnectionString(string conStr)
        {
            // Parsing is delegated to the Informix builder, which handles key names and quoting.
            IfxConnectionStringBuilder cs = new IfxConnectionStringBuilder(conStr);
            this.DatabaseName = cs.Database; 
            this.Username = cs.UID;
            this.Password = cs.Pwd;
            this.Service = cs.Service;
            this.Server = cs.Server;
            this.Host = cs.Host;
            this.Protocol = cs.Protocol;
        }

        #endregion
    }

}
