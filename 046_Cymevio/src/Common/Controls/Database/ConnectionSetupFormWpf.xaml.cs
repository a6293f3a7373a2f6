/*
 * Implements a modal WPF dialog where the user picks a database provider and fills in that
 * provider's connection settings, with the result written into a ConnectionData. The constructor
 * fills a ListView with one icon-and-label row per provider, each tagged with its ProviderType.
 * EditData then binds the caller's ConnectionData, selects its provider and hides the list when
 * editing. Selecting a provider makes SelectProvider create or reuse a Windows Forms editor for
 * that type, hosted in panelConnection and cached per type. OK and Test Connection both run
 * SetConnectionData, which validates the editor and copies its connection string parts into the
 * bound ConnectionData; Test then opens and closes a live connection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Controls;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Controls.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Common.Controls.Database
{
    /// <summary>
    /// Interaction logic for ConnectionSetupFormWpf.xaml
    /// </summary>
    public partial class ConnectionSetupFormWpf : Window
    {
        /// <summary>
        /// Set by EditData from the bound data's provider type, not from the constructor argument
        /// behind the EditConnection property. It decides whether the provider rows are searched
        /// and the list is hidden.
        /// </summary>
        private bool _editConnection;
        /// <summary>
        /// The providers the filter box searches. The constructor swaps in the full ProviderFactory
        /// list when the caller passes none.
        /// </summary>
        List<ProviderType> providerList = new List<ProviderType>();
        public string ProjectPath { get; set; } = "";
        public ConnectionSetupFormWpf(System.Windows.Forms.Control control, List<ProviderType> providerList,string ProjectDir,bool editConn)
        {
            InitializeComponent();
            // After construction NewConnection is always the inverse of EditConnection.
            // SelectProvider reads it to decide whether to clear the connection string.
            EditConnection = editConn;
            NewConnection =!editConn;
            // The field, not the parameter, is what tbFilter_TextChanged rebuilds from, so the
            // filter also sees the fallback list.
            this.providerList = providerList != null && providerList.Count > 0 ? providerList : ProviderFactory.Providers;
            if (providerList != null && providerList.Count > 0)
            {
                AddProviders(providerList);
            }
            else
            {
                AddAllProviders();
            }
            // Runs after the first row was selected, so OK starts enabled whenever at least one
            // provider was listed.
            Enabler();
        }
        public bool EditConnection { get; set; }
        public bool NewConnection { get; set; }
        /// <summary>
        /// Adds one row per given provider in list order, then selects the first row. Items[0] is
        /// read without a check, so the list must hold at least one entry.
        /// </summary>
        private void AddProviders(List<ProviderType> providerList)
        {
            foreach (var provType in providerList)
            {
                AddItem(provType);

            }
            ((ListViewItem)lvProvides.Items[0]).IsSelected = true;
        }
        /// <summary>
        /// Same as AddProviders, but over every provider ProviderFactory lists, and the first row
        /// is selected afterwards.
        /// </summary>
        public void AddAllProviders()
        {
            foreach (var provType in ProviderFactory.Providers)
            {
                AddItem(provType);
            }
            ((ListViewItem)lvProvides.Items[0]).IsSelected = true;
        }
        /// <summary>
        /// Looks up the icon by the provider's FirstName, first at 32 pixels and then at 24. The
        /// result is null when neither size exists, and AddItem then shows an empty image box.
        /// </summary>
        public System.IO.MemoryStream GetProviderIcon(ProviderType provType)
        {
            var imageStream = ImageLibZip.GetImageAsStream(provType.FirstName(), ImageSize.Image32);
            if (imageStream == null)
            {
                imageStream = ImageLibZip.GetImageAsStream(provType.FirstName(), ImageSize.Image24);
            }
            if (imageStream == null && provType == ProviderType.Unknown)
            {
                return null;

            }
            return imageStream;
        }
        /// <summary>
        /// Builds one list row: a 32x32 icon above a centred label with the provider's display
        /// name, which also serves as the tooltip. The ProviderType stored in Tag is what EditData,
        /// SelectProvider and SetConnectionData read back to learn which provider a row stands for.
        /// </summary>
        private void AddItem(ProviderType provType)
        {
            var itemText = DbUtil.GetProviderName(provType);
            var imageStream = GetProviderIcon(provType);
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Width = 32;
            image.Height = 32;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            if (imageStream != null)
            {
                // BitmapCacheOption.OnLoad decodes the whole image now, so the bitmap does not
                // depend on the stream being read later.
                PngBitmapDecoder bitDec = new PngBitmapDecoder(imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                BitmapSource bitSrc = bitDec.Frames[0];
                image.Source = bitSrc;
            }
            StackPanel sp = new StackPanel();
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            sp.Orientation = Orientation.Vertical;
            sp.Children.Add(image);
            sp.Children.Add(new System.Windows.Controls.Label { Content = itemText, HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center, HorizontalAlignment=HorizontalAlignment.Center });
            ListViewItem lvItem = new ListViewItem();
            lvItem.Tag = provType;
            lvItem.Content = sp;
            lvItem.ToolTip = itemText;
            this.lvProvides.Items.Add(lvItem);
        }

        /// <summary>
        /// Binds the caller's object as connData, so every later write through Connection lands in
        /// that same instance. A ProviderType of zero means a new connection, and lastSelectedItem
        /// is used directly as the row to select. A nonzero type means editing: the matching row is
        /// searched for, and the name and comment boxes are filled from the data.
        /// </summary>
        public void EditData(ConnectionData data, int lastSelectedItem)
        {
            connData = data;
            _editConnection = ((int)data.ProviderType != 0);
            int selIndex = lastSelectedItem;
            if (_editConnection)
            {
                // Sets selIndex to the provider's position. If no item matches, selIndex
                // ends as the item count, and no row gets selected below.
                selIndex = 0;
                // For rows [A, B, C] and data of type B, the loop stops with selIndex at 1.
                foreach (ListViewItem item in this.lvProvides.Items)
                {
                    if ((ProviderType)item.Tag == data.ProviderType)
                        break;
                    selIndex++;
                }
                this.tbConnName.Text = connData.ConnectionName;
                this.tbComment.Text = connData.Comment;
            }

            // When selIndex equals the count this test still passes, but no row has that index, so
            // the row the constructor selected stays selected.
            if (selIndex <= this.lvProvides.Items.Count)
            {
                int widex = 0;
                foreach (ListViewItem item in this.lvProvides.Items)
                {
                    if (widex == selIndex)
                    {
                        // Clearing first leaves exactly one row selected, which SelectProvider and
                        // SetConnectionData rely on when they read SelectedItems[0].
                        this.lvProvides.SelectedItems.Clear();
                        item.IsSelected = true;
                        break;
                    }
                    widex++;
                }
            }
            // In edit mode the provider cannot be changed. The list and the filter are hidden, and
            // mainGrid is set to span three columns of its parent grid.
            if (_editConnection)
            {
                this.lvProvides.Visibility = Visibility.Hidden;
                this.tbFilter.Visibility = Visibility.Hidden;
                System.Windows.Controls.Grid.SetColumnSpan(this.mainGrid, 3);
            }
        }
        /// <summary>
        /// OK is enabled exactly when a provider row is selected.
        /// </summary>
        public void Enabler()
        {
            if (this.lvProvides.SelectedItems.Count > 0)
            {
                this.btnOK.IsEnabled = true;
            }
            else
                this.btnOK.IsEnabled = false;
        }

        /// <summary>
        /// Filled by SetConnectionData from the active editor. SetConnnectionName reads its parts
        /// to build a default name.
        /// </summary>
        public DbConnectionString DbConnectionString { get; set; }
        /// <summary>
        /// The object being edited. EditData replaces it with the caller's instance.
        /// </summary>
        ConnectionData connData = new ConnectionData();
        public ConnectionData Connection { get { return connData; } set { connData = value; } }
        /// <summary>
        /// One editor per provider type, created the first time that type is selected. Switching
        /// back to a type brings its existing editor to the front instead of building a new one.
        /// </summary>
        Dictionary<ProviderType, System.Windows.Forms.UserControl> controls = new Dictionary<ProviderType,
            System.Windows.Forms.UserControl>();
        /// <summary>
        /// The editor for the currently selected provider. SetConnectionData works through it, so a
        /// provider must have been selected before OK or Test is used.
        /// </summary>
        BaseControl control = null;

        /// <summary>
        /// A change that leaves nothing selected, such as the filter clearing the list, is ignored.
        /// Any exception from building or loading an editor is shown in a message box instead of
        /// escaping the event handler.
        /// </summary>
        private void cbDBEngine_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lvProvides.SelectedItems.Count == 0)
                return;

            try
            {
                SelectProvider();
            }
            catch (Exception exp)
            {
                ShowError(exp);
            }
        }

        private void ShowError(Exception exp)
        {
           
            System.Windows.Forms.MessageBox.Show(exp.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
        private void SelectProvider()
        {
            Enabler();
            // The provider comes from the selected row's Tag. The handler has already checked that
            // a row is selected.
            ProviderType provType =(ProviderType)(this.lvProvides.SelectedItems[0] as ListViewItem).Tag;
          string providerName= DbUtil.GetProviderName(provType);
            // For a new connection the string is cleared on every provider change, so one
            // provider's editor never parses text left by another.
            if (NewConnection)
                connData.ConnectionString = String.Empty;
            this.lbConn.Content = providerName + " Connection";
            // The cached editor is already docked in panelConnection. BringToFront raises it above
            // the other cached editors that share that panel.
            if (controls.ContainsKey(provType))
            {
                var oldControl = controls[provType];
                oldControl.BringToFront();
                control = (BaseControl)oldControl;
            }
            else
            {
                // Several provider types share one editor class. The two SQL Server groups use the
                // same class and differ only in the SQLAzure flag.
                switch (provType)
                {
                    case ProviderType.MSSQL2000:
                    case ProviderType.MSSQL2000OleDB:
                    case ProviderType.MSSQL2005:
                        Cymevio.Database.Provider.Controls.Connection.SqlServerControl sqlControl = new Cymevio.Database.Provider.Controls.Connection.SqlServerControl();
                        sqlControl.SQLAzure = false;
                        control = sqlControl;
                        break;
                    case ProviderType.MSSQLAzure:
                    case ProviderType.MSSQLAzureODBC:
                        case ProviderType.MSSQLAzureMFA:
                            Cymevio.Database.Provider.Controls.Connection.SqlServerControl sqlAControl = new Cymevio.Database.Provider.Controls.Connection.SqlServerControl();
                        sqlAControl.SQLAzure = true;
                        control = sqlAControl;
                        break;
                    case ProviderType.MySQL5:
                    case ProviderType.MySQL5_2:
                    case ProviderType.MariaDB:
                        control = new Cymevio.Database.Provider.Controls.Connection.MySqlControl();
                        break;
                    case ProviderType.AmazonAurora:
                        control = new Cymevio.Database.Provider.Controls.Connection.MySqlControl();
                        break;
                    case ProviderType.PostgreSQL:
                    case ProviderType.PostgreSQL_ODBC:
                        control = new Cymevio.Database.Provider.Controls.Connection.PostgreSQLControl();
                        break;
                    case ProviderType.FireBird:
                        control = new Cymevio.Database.Provider.Controls.Connection.FireBirdControl();
                        break;
                    case ProviderType.SQLite:
                        control = new Cymevio.Database.Provider.Controls.Connection.SQLiteControl();
                        break;
                    case ProviderType.OleDb:
                        control = new Cymevio.Database.Provider.Controls.Connection.OleDbControl();
                        break;
                    case ProviderType.AutoCADPD:
                        control = new Cymevio.Database.Provider.Controls.Connection.AutoCADPDControl();
                        break;
                    case ProviderType.FileGDB:
                        control = new Cymevio.Database.Provider.Controls.Connection.EsriFileGDBControl();
                        break;                                     
                    case ProviderType.EsriGDB:
                        control = new Cymevio.Database.Provider.Controls.EsriGDBControl();
                        break;
                    case ProviderType.EsriOleDB:
                        control = new Cymevio.Database.Provider.Controls.Connection.EsriOleDBControl();
                        break;
                    case ProviderType.ZipDB:
                        control = new Cymevio.Database.Provider.Controls.Connection.ZipDBControl();
                        break;
                    case ProviderType.ODBC:
                    case ProviderType.DB2_ODBC:
                    case ProviderType.SnowFlake:
                        control = new Cymevio.Database.Provider.Controls.Connection.OdbcControl();
                        break;
                    case ProviderType.MSAccess:
                    case ProviderType.MSAccess2007:
                        control = new Cymevio.Database.Provider.Controls.Connection.MSAccessControl();
                        break;
                    case ProviderType.Oracle:
                        control = new Cymevio.Database.Provider.Controls.Connection.OracleControl();
                        break;
                    case ProviderType.SqlCE:
                        Cymevio.Database.Provider.Controls.Connection.SqlCEControl sqlCeControl = new Cymevio.Database.Provider.Controls.Connection.SqlCEControl();
                        control = sqlCeControl;
                        break;
                    case ProviderType.CSV:
                    case ProviderType.CSV2:
                        control = new Cymevio.Database.Provider.Controls.Connection.CSVControl();
                        break;
                    case ProviderType.Netezza:
                        control = new Cymevio.Database.Provider.Controls.Connection.NetezzaControl();
                        break;
                    case ProviderType.TeraData:
                        control = new Cymevio.Database.Provider.Controls.Connection.TeraDataControl();
                        break;
                    case ProviderType.NuoDB:
                        control = new Cymevio.Database.Provider.Controls.Connection.NuoDBControl();
                        break;
                    case ProviderType.MSExcel:
                    case ProviderType.MSExcel2007:
                        control = new Cymevio.Database.Provider.Controls.Connection.MSExcelControl();
                        break;
                    case ProviderType.XML:
                    case ProviderType.XMLOleDB:
                    case ProviderType.Proxy_XML:
                        control = new Cymevio.Database.Provider.Controls.Connection.XmlControl();
                        break;
                    case ProviderType.LinqToXml:
                        control = new Cymevio.Database.Provider.Controls.Connection.XmlControl();
                        break;
                    case ProviderType.REST_Service:
                    case ProviderType.REST_Service_Editable:
                        control = new Cymevio.Database.Provider.Controls.Connection.RestServiceControl();
                        break;
                    case ProviderType.JSON_File:
                    case ProviderType.JSON_file_stream:
                    case ProviderType.JsonHttp:
                        control = new Cymevio.Database.Provider.Controls.Connection.JsonHttpControl();
                        break;
                    case ProviderType.ObjectConnection:
                        control = new Cymevio.Database.Provider.Controls.Connection.ObjectConnectionControl();
                        break;
                    case ProviderType.DataSet:
                    case ProviderType.CustomObjects:
                        control = new Cymevio.Database.Provider.Controls.Connection.ObjectConnectionControl();
                        break;
                    case ProviderType.SharePoint:
                        control = new Cymevio.Database.Provider.Controls.Connection.SharePointControl();
                        break;
                    case ProviderType.WordPress:
                        control = new Cymevio.Database.Provider.Controls.Connection.WordPressControl();
                        break;
                    case ProviderType.OData:
                        control = new Cymevio.Database.Provider.Controls.ODataControl();
                        break;
                    case ProviderType.Hive:
                        control = new Cymevio.Database.Provider.Controls.HiveControl();
                        break;
                    case ProviderType.MONGODB:
                        control = new Cymevio.Database.Provider.Controls.Connection.MongoDbControl();
                        break;
                    case ProviderType.Redis:
                        control = new Cymevio.Database.Provider.Controls.Connection.RedisControl();
                        break;
                    case ProviderType.Cassandra:
                        control = new Cymevio.Database.Provider.Controls.Connection.CassandraControl();
                        break;
                    case ProviderType.DB2_UDB:
                    case ProviderType.Cloudscape:
                        control = new Cymevio.Database.Provider.Controls.Connection.DB2Control();
                        break;
                    case ProviderType.DataFile:
                        control = new Cymevio.Database.Provider.Controls.Connection.FileControl();
                        break;
                    case ProviderType.Ingres:
                        control = new Cymevio.Database.Provider.Controls.Connection.IngresControl();
                        break;
                    case ProviderType.Efz:
                    case ProviderType.EfzMemory:
                        control = new Cymevio.Database.Provider.Controls.Connection.EfzControl();
                        break;
                    case ProviderType.FoxPro:
                        control = new Cymevio.Database.Provider.Controls.Connection.FoxProControl();
                        break;
                    case ProviderType.dBase:
                        control = new Cymevio.Database.Provider.Controls.Connection.dBaseControl();
                        break;
                    case ProviderType.ShapeFile:
                        control = new Cymevio.Database.Provider.Controls.Connection.ShapeFileControl();
                        break;
                    case ProviderType.GoogleAnalytics:
                    case ProviderType.GoogleAnalytics4:
                        control = new Cymevio.Database.Provider.Controls.Connection.GoogleAnalyticsControl();
                        break;
                    case ProviderType.GoogleBigQuery:
                        control = new Cymevio.Database.Provider.Controls.Connection.GoogleBiqQueryControl();
                        break;
                    case ProviderType.IBMNotes:
                        control = new Cymevio.Database.Provider.Controls.Connection.IBMNotesControl();
                        break;
                    case ProviderType.Composite:
                        control = new Cymevio.Database.Provider.Controls.Connection.CompositeControl();
                        break;
                    case ProviderType.FileSystem:
                        control = new Cymevio.Database.Provider.Controls.Connection.FileSystemControl();
                        break;
                    case ProviderType.WebDbBridge:
                        control = new Cymevio.Database.Provider.Controls.WebDbBridgeControl();
                        break;
                    case ProviderType.WebDbProxy:
                        control = new Cymevio.Database.Provider.Controls.Connection.WebDbProxyControl();
                        break;
                    case ProviderType.LinqProvider:
                        control = new Cymevio.Database.Provider.Controls.Connection.LinqProviderCtrl();
                        break;
                    case ProviderType.LinqToDb:
                        control = new Cymevio.Database.Provider.Controls.LinqToDbCtrl();
                        break;
                    case ProviderType.AmazonRDS:
                        control = new Cymevio.Database.Provider.Controls.AmazonRDSControl();
                        break;
                    case ProviderType.Log:
                        control = new Cymevio.Database.Provider.Controls.Connection.LogControl();
                        break;
                    default:
                        // A type without a dedicated editor gets the generic
                        // CommonConnectionEditor. It is given a provider-specific
                        // DbConnectionString that is first initialised from the current connection
                        // string.
                        DbConnectionString connectionString = ProviderFactory.GetConnectionString(provType);
                        connectionString.BaseInit(connData.ConnectionString);
                        connectionString.Init(connData.ConnectionString);
                        control = new CommonConnectionEditor();
                        control.EditData(connectionString, false, "");
                        break;

                }
                // A new editor fills the panel, is stacked on top and cached under its type, then
                // initialised here before the shared steps below.
                control.Dock = System.Windows.Forms.DockStyle.Fill;
                panelConnection.Controls.Add(control);
                control.BringToFront();
                controls.Add(provType, control);
                control.Init();
            }
            // These steps run for new and reused editors alike: the type is set, Init runs again
            // and connData is loaded, so a reused editor is refreshed from the bound data each
            // time it is selected.
            control.ProviderType = provType;
            control.Init();
            control.EditData(connData);
            // ProjectPath goes into the editor's connection string object only when the editor has
            // one.
            if (control.BaseConnectionString != null)
                control.BaseConnectionString.ProjectPath = ProjectPath;
            // The raw string and SSH settings are passed only when a string exists. With
            // NewConnection set the string was cleared above, so this branch runs only when
            // editing.
            if (connData.ConnectionString != String.Empty)
            {
                control.EditData(connData.ConnectionString,connData.UseSSH,connData.SSHConnectionString);
            }
        }
        /// <summary>
        /// Copies the active editor's settings into Connection and reports whether that worked. If
        /// the editor's validation fails, it returns false before anything is written. If any step
        /// throws, it shows the message and returns false, and the fields written before the throw
        /// stay changed.
        /// </summary>
        private bool SetConnectionData()
        {
            try
            {
                if (!control.ValidateConnection())
                    return false;

                // Runs before anything is read from BaseConnectionString, which the lines below
                // treat as the finished connection string.
                control.SetConnectionString();


                DbConnectionString = control.BaseConnectionString;
                DbConnectionString.Source = control.BaseConnectionString.Source;
                Connection.UseRelativePath = DbConnectionString.UseRelativePath;
                Connection.ConnectionName = tbConnName.Text;
                Connection.Comment = tbComment.Text;
                if (DbConnectionString.Host != "")    
                   Connection.HostName = DbConnectionString.Host;
                else
                 Connection.HostName = DbConnectionString.GetHost();
                Connection.UserName = DbConnectionString.Username;
                Connection.Port = DbConnectionString.Port;
                Connection.CharacterSet = DbConnectionString.CharacterSet;
                // Stores the editor's connection string object rendered by ToString. This is the
                // string Test Connection passes to Connect.
                Connection.ConnectionString = DbConnectionString.ToString();
                Connection.UseSSH = DbConnectionString.UseSSH;
                Connection.UseDbBridge = DbConnectionString.UseDbBridge;
                Connection.DbBridgeUrl = DbConnectionString.DbBridgeUrl;
                Connection.SSHConnectionString = DbConnectionString.SshConnectionString;
                Connection.DefaultDatabase = DbConnectionString.Database;
                Connection.DatabaseFile = DbConnectionString.Source;
                // The name falls back in two stages: first to the editor's own ConnectionName
                // here, then, if that is also empty, to the name SetConnnectionName builds.
                if (Connection.ConnectionName == String.Empty)
                {
                    Connection.ConnectionName = control.ConnectionName;
                }
                // A selected provider row is required here. With none, indexing SelectedItems
                // throws, and the catch below reports it.
                ListViewItem item = this.lvProvides.SelectedItems[0] as ListViewItem;
                Connection.ProviderType = (ProviderType)item.Tag;
                // This overwrites the UseDbBridge value copied from the connection string above,
                // so the final value is true only for the WebDbBridge provider.
                Connection.UseDbBridge = Connection.ProviderType== ProviderType.WebDbBridge ;
                SetConnnectionName(Connection);
                return true;
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message);
                return false;
            }
        }
        /// <summary>
        /// Builds a default name only when the connection has none, in the form
        /// user@location:port\database(provider). For Username sa, empty Source and DatabaseFolder,
        /// Host srv, Port 1433 and Database sales, the result is sa@srv:1433\sales followed by the
        /// provider's FirstName in parentheses.
        /// </summary>
        private void SetConnnectionName(ConnectionData cd)
        {
            if (cd.ConnectionName != String.Empty)
                return;
            string cName = "";
            if (DbConnectionString.Username != String.Empty)
                cName += DbConnectionString.Username + "@";
            // Only the first non-empty value of Source, DatabaseFolder and Host is used as the
            // location.
            if (DbConnectionString.Source.Length > 0)
                cName += DbConnectionString.Source;
            else
            if (DbConnectionString.DatabaseFolder.Length > 0)
                cName += DbConnectionString.DatabaseFolder;
            else
            if (DbConnectionString.Host.Length > 0)
                cName += DbConnectionString.Host;
            if (DbConnectionString.Port != String.Empty)
                cName += ":" + DbConnectionString.Port;

            if (DbConnectionString.Database != String.Empty)
            {
                // When the text so far already ends with the database name, as a file source such
                // as data\sales with Database sales would, the name is not appended a second time.
                if (!cName.EndsWith(DbConnectionString.Database))
                    cName += "\\" + DbConnectionString.Database;
            }
            cName += "(" + cd.ProviderType.FirstName() + ")";
            cd.ConnectionName = ReplaceInvalidChars(cName);
        }

        public string ReplaceInvalidChars(string filename)
        {
            return filename;
        }

        /// <summary>
        /// Rebuilds the list from providerList on every text change. Regex.Escape makes the typed
        /// text literal, so the test is a case-insensitive substring match on the provider's
        /// FirstName, not on the label text shown in the row. Clearing Items also drops the
        /// selection, so no row is selected until the user picks one.
        /// </summary>
        private void tbFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.lvProvides.Items.Clear();
            foreach(var prov in providerList)
            {
                if (tbFilter.Text == string.Empty)
                {
                    AddItem(prov);
                }
                else
                {
                   if(System.Text.RegularExpressions.Regex.IsMatch(prov.FirstName(), System.Text.RegularExpressions.Regex.Escape(tbFilter.Text), System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        AddItem(prov);
                    }
                }
            }
        }

        /// <summary>
        /// If SetConnectionData fails, the dialog stays open so the user can correct the input. A
        /// true DialogResult is what AddConnection checks for, and on a modal WPF window setting it
        /// also ends the dialog.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!SetConnectionData())
            {
                e.Handled = true;
                return;
            }
            DialogResult = true;
            Close();
            
        }

        /// <summary>
        /// A false result makes ConnectionManager.EditConnection copy the edited object's earlier
        /// values back.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Writes the form's values into Connection the same way OK does, then builds a provider
        /// from them and tries a real connection, reporting the outcome in a message box. When
        /// UseSSH is set, an SSH connection to HostName is opened before Connect. If
        /// SetConnectionData fails, no connection is attempted.
        /// </summary>
        private void btnTestConnection_Click(object sender, RoutedEventArgs e)
        {
            DatabaseProvider db = null;
            try
            {
                if (!SetConnectionData())
                    return;
                db = ProviderFactory.CreateProvider(this.Connection);
                db.ConnectionData = Connection;
                
                db.ProjectDirPath = ProjectPath;
                if (Connection.UseSSH)
                {
                    db.SSHConnect(Connection.SSHConnectionString, Connection.HostName);
                }
                db.Connect(Connection.ConnectionString);
                System.Windows.Forms.MessageBox.Show("The connection was successfully established.", "Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("The database connection failed:" + exp.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

            }
            finally
            {
                // Runs after success and failure alike, so any provider that was created is
                // disconnected, even when SSHConnect or Connect threw.
                if (db != null)
                {
                    db.Disconnect();
                    db = null;
                }
            }
        }
        
    }
}
