/*
 * Holds one saved database connection's settings and its live provider. Most properties are
 * serialized and feed GetConnectionName's display name, while those marked XmlIgnore (IsConnected,
 * Status, Image16, LoadDbListOnConnection) are runtime state. Connect builds a provider through
 * ProviderFactory from ProviderType and ConnectionString. It then walks the provider through
 * connect, open, load-current-database and close, and reports progress to OnConnect. The provider
 * stays in Provider until Disconnect disconnects, disposes and clears it. Setting ProviderType
 * also refreshes the icons, and several setters raise PropertyChanged for bound views.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common;
using Cymevio.Framework.Data;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// This is the class that represents a Connection.
    /// </summary>
    [Serializable]
    public class ConnectionData : BaseProjectItem
    {
        /// <summary>
        /// Progress callback used by Connect, which sends steps 10, 30, 50, 70 and finally 100.
        /// status tells listeners whether the sequence goes on, failed or finished, and Connect
        /// passes exp only with its Error event.
        /// </summary>
        public delegate void ConnectionEventHandler(int step, ConnectionData cd, ConnectionData.ConnectionStatus status, string msg, Exception exp);

        /// <summary>
        /// Overall state held in Status, apart from ConnectionStatus, which describes a single
        /// progress event; Connect and Disconnect here change IsConnected, not Status.
        /// </summary>
        public enum ConnStatus
        {
            Connected = 0,
            Disconnected = 1,
            Error = 2
        };

        public enum ConnectionStatus
        {
            Continue = 1,
            Error,
            Finished
        };

        /// <summary>
        /// Stays Guid.Empty unless assigned; NewConnectionData gives each new connection a fresh
        /// one.
        /// </summary>
        private Guid identity = Guid.Empty;
        public string nameFormat = "{0} ({1})";

        /// <summary>
        /// Constructor of a Connection.
        /// </summary>
        public ConnectionData()
        {
        }
     
        [XmlIgnore]
        public bool LoadDbListOnConnection
        {
            get;set;
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public Guid Identity
        {
            get => identity;
            set => identity = value;
        }

        /// <summary>
        /// Called from the ProviderType setter, so both icons follow the provider type. The
        /// 16-pixel image is looked up by ProviderType.FirstName() and is also used as the main
        /// Image.
        /// </summary>
        private void SetImage()
        {
            Image16 = ImageLibZip.GetResource(ProviderType.FirstName(), 16);
            Image = Image16;
        }

        /// <summary>
        /// Creates a brand-new connection with its own Identity and a short Id taken from that
        /// Identity's text.
        /// </summary>
        public static ConnectionData NewConnectionData()
        {
            var t = new ConnectionData();
            t.Identity = Guid.NewGuid();
            var s = t.Identity.ToString();
            // The Id is the first three and last three characters of the Guid string, e.g.
            // 0f8fad5b-d9cb-469f-a165-70867728950e gives 0f850e.
            t.Id = s.Substring(0,3) + s.Substring(s.Length - 3, 3);
            return t;
        }


        Image _ImageSmall;

        [XmlIgnore]
        [Browsable(false)]
        public Image Image16
        {
            get => _ImageSmall;
            set => _ImageSmall = value;
        }

     
        private bool connected;

        [XmlIgnore]
        [Browsable(false)]
        public bool IsConnected
        {
            get => connected;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                connected = value;
                OnPropertyChanged("IsConnected");
            }
        }




        // FROM THIS POINTS WE ARE USING/SHOWING/SAVING TO FILE

        string connectioName = String.Empty;

        [ReadOnly(true)]
        public string ConnectionName
        {
            get => connectioName;
	        set            
	        {
                // Only a real change updates Name and DisplayName and raises both change events.
                // The connection-specific event gets the new value before the old one, the same
                // order ConnectionPropertyChangedEventArgs' constructor takes.
                if (value != connectioName)
                {
                    var oldVal = connectioName;
                    connectioName = value;
                    this.Name = value;
                    OnConnectionPropertyChanged("ConnectionName", connectioName, oldVal);
                    OnPropertyChanged("ConnectionName");
                    DisplayName = value;
                }
	        }
        }





        string connectionPath = String.Empty;

        [ReadOnly(true)]
        public string ConnectionPath
        {
            get => connectionPath;
            set => connectionPath = value;
        }

        private bool _useRelativePath;

        public bool UseRelativePath
        {
            get => _useRelativePath;
            set => _useRelativePath = value;
        }



        string comment = String.Empty;

        /// <summary>
        /// A name the user gave the data source itself (an ODBC DSN's name, for example); the
        /// connection dialog puts it in brackets into the connection's name.
        /// </summary>
        public string CustomConnectionName { get; set; } = string.Empty;

        [ReadOnly(true)]
        public string Comment
        {
            get => comment;
            set
            {
                comment = value;
                OnPropertyChanged("ConnectionName");
            }
        }




        private ProviderType providerType;

        [Browsable(false)]
        public ProviderType ProviderType
        {
            get => providerType;
            set
            {
                providerType = value;
                SetImage();
            }
        }

        private ProviderType wcfProviderType;

        [Browsable(false)]
        public ProviderType WcfProviderType
        {
            get => wcfProviderType;
            set => wcfProviderType = value;
        }




        private string version;

        [Browsable(false)]
        public string Version
        {
            get => version;
            set => version = value;
        }


        string providerFullName = String.Empty;

        [Browsable(false)]
        public string ProviderFullName
        {
            get => providerFullName;
	        set => providerFullName = value;
        }



        string connectionString = String.Empty;

        [Browsable(false)]
        public string ConnectionString
        {
            get => connectionString;
	        set
	        {
                // Raises PropertyChanged; Connect writes back here whatever string the provider
                // ends up using.
                connectionString = value; 
                OnPropertyChanged("ConnectionString");
	        }
        }
 


        
        string sshConnectionString = String.Empty;

        [Browsable(false)] // you can no longer see it in the propertygrid
        public string SSHConnectionString
        {
            get => sshConnectionString;
            set => sshConnectionString = value;
        }

        private bool useSSH;

        [ReadOnly(true)]
        public bool UseSSH
        {
            get => useSSH;
            set
            {
                useSSH = value;
                OnPropertyChanged("UseSSH");
            }
        }
        private bool useHttpDbBridge;
        public bool UseDbBridge
        {
            get => useHttpDbBridge;
            set
            {
                useHttpDbBridge = value; 
                OnPropertyChanged("UseDbBridge");
            }
        }

        string url = String.Empty;

        public string DbBridgeUrl
        {
            get => url;
            set => url = value;
        }


       


        string defaultDatabase = String.Empty;


        [ReadOnly(true)]
        public string DefaultDatabase
        {
            get => defaultDatabase;
            set
            {
                defaultDatabase = value; OnPropertyChanged("DefaultDatabase");
            }
        }



        string hostName = String.Empty;

        [ReadOnly(true)]
        public string HostName
        {
            get => hostName;
            set => hostName = value;
        }



        string userName = String.Empty;

        [ReadOnly(true)]
        public string UserName
        {
            get => userName;
            set
            {
                userName = value;
                OnPropertyChanged("UserName");
            }
        }



        string port = String.Empty;

        [ReadOnly(true)]
        public string Port
        {
            get => port;
            set => port = value;
        }



        private bool savePassword = true;

        [Browsable(false)]
        public bool SavePassword
        {
            get => savePassword;
            set => savePassword = value;
        }



        string characterSet = String.Empty;

        [Browsable(false)]
        [ReadOnly(true)]
        public string CharacterSet
        {
            get => characterSet;
            set => characterSet = value;
        }
 

        string databaseFile = String.Empty;

        [ReadOnly(true)]
        public string DatabaseFile
        {
            get => databaseFile;
            set => databaseFile = value;
        }




        /// <summary>
        /// Builds a display name from whichever details are set, checked in this order: user, then
        /// host, then database file. info labels the result, and a blank or whitespace info is
        /// replaced by the provider type's FirstName(). info must not be null, because Trim is
        /// called on it.
        /// </summary>
        public virtual string GetConnectionName(string info)
        {
            string t = info.Trim().Length == 0 ? ProviderType.FirstName() : info;

            if (userName.Length > 0)
            {
                // User sa, host db1, port 1433 and info prod give sa@db1:1433(prod); with no port
                // the result is sa@db1(prod).
                if (port.Length > 0)
                    return string.Format(
                        "{0}@{1}:{2}({3})",
                        userName, hostName, Port, t);
                return string.Format("{0}@{1}({2})", userName, hostName, t);
            }
            else if (hostName.Length > 0)
            {
                // With no user, host db1, port 5432 and info pg give db1:5432@pg; without a port
                // the result is db1@pg.
                if (Port.Length > 0)
                    return string.Format(
                        "{0}:{1}@{2}",
                        hostName, Port, t);
                return string.Format("{0}@{1}", hostName, t);
            }
            else if (databaseFile.Length > 0)
            {
                // Only the file name is shown, so C:\data\shop.db with info x gives shop.db@x.
                var n = Path.GetFileName(databaseFile);
                return string.Format("{0}@{1}", n, t);
            }
            else
            {
                return string.Format("{0}", t);
            }
        }

        ConnStatus status = ConnStatus.Disconnected;

        [XmlIgnore]
        public ConnStatus Status
        {
            get => status;
            set => status = value;
        }

        public event ConnectionEventHandler OnConnect;
        /// <summary>
        /// Raises OnConnect only when a handler is attached. Handlers run synchronously, so one
        /// that throws during Connect's steps 10 to 70 sends Connect into its error path.
        /// </summary>
        public void FireConnectionEvent(int step, ConnectionData cd, ConnectionStatus status, string msg, Exception exp)
        {
            if (OnConnect != null)
                OnConnect(step, cd, status, msg, exp);
        }
        /// <summary>
        /// Shorthand for progress messages: it reports this connection with status Continue and no
        /// exception.
        /// </summary>
        public void FireConnectionEvent(int step, string msg)
        {
            if (OnConnect != null)
                OnConnect(step, this, ConnectionStatus.Continue, msg, null);
        }





        /// <summary>
        /// Returns true at once when already connected with a provider. Otherwise it builds a new
        /// provider and runs the connect sequence, returning false after reporting any exception.
        /// </summary>
        public bool Connect()
        {
            var cd = this;
            if (cd.IsConnected && cd.Provider != null)
                return true;
            try
            {
                // Drops any provider left while IsConnected was false, so a failure in
                // CreateProvider leaves Provider null.
                cd.Provider = null;
                cd.Provider = ProviderFactory.CreateProvider(cd.ProviderType, cd.ConnectionString);
                // Linked before connecting, so the provider already holds this connection while
                // its Connect runs.
                cd.Provider.ConnectionData = cd;
                var msg = $"Connecting to:{cd.ConnectionName}...";
                FireConnectionEvent(10, msg);
                cd.Provider.Connect(cd.ConnectionString,true);
                FireConnectionEvent(30, "Loading Database Information...");
                // The provider's connection string replaces the stored one once connected.
                cd.ConnectionString = cd.Provider.ConnectionString;
                // The connection is opened explicitly only around LoadCurrentDatabase and closed
                // again after step 70.
                cd.Provider.ForceOpenConnection();
                // Set before loading, so IsConnected already reads true while the current database
                // loads; the catch resets it if anything after this throws.
                cd.IsConnected = true;
                FireConnectionEvent(50, "Loading Current Database...");
                cd.Provider.LoadCurrentDatabase();
                FireConnectionEvent(70, "Loading Intelli-Sense...");
                cd.Provider.ForceCloseConnection();
            }
            catch (Exception exp)
            {
                // Any failure goes to listeners as step 100 with the exception. The provider and
                // connected flag are then cleared, so the next Connect starts from scratch.
                FireConnectionEvent(100, this, ConnectionStatus.Error, exp.Message, exp);
                cd.Provider = null;
                cd.IsConnected = false;
                return false;
            }
            finally
            {
                var msg = $"Connecting to:{cd.ConnectionName} was successfully.";
                FireConnectionEvent(100, this, ConnectionStatus.Finished, msg, null);
            }
            return true;
            

        }
        /// <summary>
        /// Clears IsConnected first, even when there is no provider, and returns false only in that
        /// case. Otherwise it disconnects, disposes and drops the provider.
        /// </summary>
        public bool Disconnect()
        {
            IsConnected = false;
            if (Provider == null) return false;
            Provider.Disconnect();
            Provider.Dispose();
            Provider = null;
            return true;
        }



    }
}
