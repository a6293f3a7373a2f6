/*
 * Dialog that builds a ConnectionData record: the user picks a provider in a list view, a
 * provider-specific settings control appears in the panel, and OK or Test copies that control's
 * validated input into ConnectionData. Selecting a provider creates its control once and caches it
 * by type, so switching back only brings it to front. SetConnectionData is the step OK and Test
 * share; it reads the current control and composes a display name. Callers preload a connection
 * with EditData, which selects a provider so the selection handler builds its control, filling it
 * with stored settings and locking the list when editing an existing connection.
 */
using DevComponents.DotNetBar;
using Cymevio.Common.Windows;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Controls.Connection;
using Cymevio.Database.Provider.Data.Connection;
using Cymevio.Framework.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Cymevio.Framework.Dialogs
{
	public class ConnectionSetupForm : Office2007Form
	{
		private IContainer components;
		private Button btnOK;
		private Button btnCancel;
		private Button btnTestConnection;
		private Panel panelConnection;
		private Label label1;
		private TextBox tbComment;
		private SingleLine singleLine1;
		private ListView lvProvides;
		private ImageList imageList1;
		private Label lbCon;
		private PictureBox dbIcon;
		/// <summary>
		/// Replaced by EditData or the setter; SetConnectionData writes into whichever instance is
		/// held, so a caller-supplied object is updated in place.
		/// </summary>
		private ConnectionData connectionData = new ConnectionData();
		private Control parent;
		/// <summary>
		/// One control per provider type, each also parented to panelConnection; entries are never
		/// removed, so input survives switching providers.
		/// </summary>
		private Dictionary<ProviderType, UserControl> controls = new Dictionary<ProviderType, UserControl>();
		/// <summary>
		/// True when EditData got data with a provider other than None; it makes new controls load
		/// the stored settings and disables the provider list.
		/// </summary>
		private bool editConnection;
		private DbConnectionInfo databaseConnectionInfo;
		/// <summary>
		/// The control now in front; null until the first provider is selected, and read by
		/// SetConnectionData.
		/// </summary>
		private BaseControl control;
		public ConnectionSetupForm(Control parent, List<ProviderType> providerList)
		{
			this.InitializeComponent();
			// A null list shows every provider through AddAllProviders; an empty list shows none.
			if (providerList != null)
			{
				this.lvProvides.BeginUpdate();
				foreach (ProviderType current in providerList)
				{
					this.AddItem(current);
				}
				this.lvProvides.EndUpdate();
			}
			else
			{
				this.AddAllProviders();
			}
			this.parent = parent;
			// Nothing is selected yet, so this disables OK.
			this.Enabler();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectionSetupForm));
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.btnTestConnection = new Button();
			this.panelConnection = new Panel();
			this.label1 = new Label();
			this.tbComment = new TextBox();
			this.lvProvides = new ListView();
			this.imageList1 = new ImageList(this.components);
			this.lbCon = new Label();
			this.dbIcon = new PictureBox();
			this.singleLine1 = new SingleLine();
			((ISupportInitialize)this.dbIcon).BeginInit();
			base.SuspendLayout();
			this.btnOK.AccessibleRole = AccessibleRole.PushButton;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnTestConnection.AccessibleRole = AccessibleRole.PushButton;
			resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
			resources.ApplyResources(this.panelConnection, "panelConnection");
			this.panelConnection.Name = "panelConnection";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.tbComment, "tbComment");
			this.tbComment.Name = "tbComment";
			this.lvProvides.HideSelection = false;
			this.lvProvides.LargeImageList = this.imageList1;
			resources.ApplyResources(this.lvProvides, "lvProvides");
			this.lvProvides.MultiSelect = false;
			this.lvProvides.Name = "lvProvides";
			this.lvProvides.SmallImageList = this.imageList1;
			this.lvProvides.UseCompatibleStateImageBehavior = false;
			this.lvProvides.SelectedIndexChanged += new EventHandler(this.cbDBEngine_SelectedIndexChanged);
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "oracle.png");
			this.imageList1.Images.SetKeyName(1, "db2.gif");
			this.imageList1.Images.SetKeyName(2, "mysql.png");
			this.imageList1.Images.SetKeyName(3, "MongoDB.png");
			this.imageList1.Images.SetKeyName(4, "SQLServer_32x32.png");
			this.imageList1.Images.SetKeyName(5, "firebird.png");
			this.imageList1.Images.SetKeyName(6, "access2007.gif");
			this.imageList1.Images.SetKeyName(7, "database.png");
			this.imageList1.Images.SetKeyName(8, "dbf.gif");
			this.imageList1.Images.SetKeyName(9, "effiproz.png");
			this.imageList1.Images.SetKeyName(10, "excel2007.gif");
			this.imageList1.Images.SetKeyName(11, "Informix.png");
			this.imageList1.Images.SetKeyName(12, "ingres.gif");
			this.imageList1.Images.SetKeyName(13, "lotusnotes.gif");
			this.imageList1.Images.SetKeyName(14, "olap.gif");
			this.imageList1.Images.SetKeyName(15, "postgre.gif");
			this.imageList1.Images.SetKeyName(16, "sqlazure.gif");
			this.imageList1.Images.SetKeyName(17, "sqlite.gif");
			this.imageList1.Images.SetKeyName(18, "sybase.png");
			this.imageList1.Images.SetKeyName(19, "visualfoxpro.gif");
			this.imageList1.Images.SetKeyName(20, "XMLFileHS.png");
			this.imageList1.Images.SetKeyName(21, "db24.gif");
			this.imageList1.Images.SetKeyName(22, "CSV.png");
			this.imageList1.Images.SetKeyName(23, "db32.png");
			this.imageList1.Images.SetKeyName(24, "Netezza32.png");
			this.imageList1.Images.SetKeyName(25, "31-Document_32x32.png");
			this.imageList1.Images.SetKeyName(26, "SQLAzure_32x32.png");
			this.imageList1.Images.SetKeyName(27, "NuoDBLogo_32.png");
			resources.ApplyResources(this.lbCon, "lbCon");
			this.lbCon.ForeColor = Color.DodgerBlue;
			this.lbCon.Name = "lbCon";
			resources.ApplyResources(this.dbIcon, "dbIcon");
			this.dbIcon.Name = "dbIcon";
			this.dbIcon.TabStop = false;
			resources.ApplyResources(this.singleLine1, "singleLine1");
			this.singleLine1.Name = "singleLine1";
			base.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			base.CancelButton = this.btnCancel;
			base.Controls.Add(this.dbIcon);
			base.Controls.Add(this.lbCon);
			base.Controls.Add(this.lvProvides);
			base.Controls.Add(this.panelConnection);
			base.Controls.Add(this.singleLine1);
			base.Controls.Add(this.tbComment);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.btnTestConnection);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ConnectionSetupForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			((ISupportInitialize)this.dbIcon).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		/// <summary>
		/// Index into imageList1 following the key order set in InitializeComponent, e.g. Oracle
		/// maps to 0 (oracle.png); ODBC and OleDb share 23, and a type with no case, such as Shape,
		/// gets -1, which means no image.
		/// </summary>
		private int GetImageIndex(ProviderType pt)
		{
			switch (pt)
			{
			case ProviderType.SQLServer:
				return 4;
			case ProviderType.Oracle:
				return 0;
			case ProviderType.FireBird:
				return 5;
			case ProviderType.PostgreSQL:
				return 15;
			case ProviderType.ODBC:
				return 23;
			case ProviderType.OleDb:
				return 23;
			case ProviderType.SQLite:
				return 17;
			case ProviderType.MySql:
				return 2;
			case ProviderType.Informix:
				return 11;
			case ProviderType.Ingres:
				return 12;
			case ProviderType.EffiProz:
				return 9;
			case ProviderType.MSAccess:
				return 6;
			case ProviderType.MSExcel:
				return 10;
			case ProviderType.XmlDB:
				return 20;
			case ProviderType.dBase:
				return 8;
			case ProviderType.FoxPro:
				return 19;
			case ProviderType.SqlAzure:
				return 26;
			case ProviderType.DB2:
				return 1;
			case ProviderType.MongoDB:
				return 3;
			case ProviderType.File:
				return 25;
			case ProviderType.CSV:
				return 22;
			case ProviderType.Netezza:
				return 24;
			case ProviderType.NuoDB:
				return 27;
			}
			return -1;
		}
		/// <summary>
		/// Fixed display order; EditData and GetSelectedItem work with positions in this list, so
		/// reordering changes what a stored lastSelectedItem points at.
		/// </summary>
		public void AddAllProviders()
		{
			this.lvProvides.BeginUpdate();
			this.AddItem(ProviderType.MongoDB);
			this.AddItem(ProviderType.Oracle);
			this.AddItem(ProviderType.SQLServer);
			this.AddItem(ProviderType.SqlAzure);
			this.AddItem(ProviderType.DB2);
			this.AddItem(ProviderType.MySql);
			this.AddItem(ProviderType.PostgreSQL);
			this.AddItem(ProviderType.FireBird);
			this.AddItem(ProviderType.SQLite);
			this.AddItem(ProviderType.ODBC);
			this.AddItem(ProviderType.NuoDB);
			this.AddItem(ProviderType.OleDb);
			this.AddItem(ProviderType.Ingres);
			this.AddItem(ProviderType.Informix);
			this.AddItem(ProviderType.Netezza);
			this.AddItem(ProviderType.EffiProz);
			this.AddItem(ProviderType.XmlDB);
			this.AddItem(ProviderType.FoxPro);
			this.AddItem(ProviderType.dBase);
			this.AddItem(ProviderType.MSAccess);
			this.AddItem(ProviderType.MSExcel);
			this.AddItem(ProviderType.File);
			this.AddItem(ProviderType.CSV);
			this.lvProvides.EndUpdate();
		}
		private void AddItem(ProviderType provType)
		{
			// The Tag holds the ProviderType that the selection handler and SetConnectionData cast
			// back.
			ListViewItem listViewItem = new ListViewItem(provType.FirstName(), this.GetImageIndex(provType));
			listViewItem.Tag = provType;
			this.lvProvides.Items.Add(listViewItem);
		}
		public void EditData(ConnectionData data, int lastSelectedItem)
		{
			this.connectionData = data;
			this.editConnection = (data.ProviderType != ProviderType.None);
			// For a new connection the caller's lastSelectedItem position is used; in edit mode
			// counting starts at 0 and the loop below finds the stored provider's position, e.g.
			// Oracle with the AddAllProviders order is 1, after MongoDB.
			int num = this.editConnection ? 0 : lastSelectedItem;
			if (this.editConnection)
			{
				foreach (ListViewItem listViewItem in this.lvProvides.Items)
				{
					if ((ProviderType)listViewItem.Tag == data.ProviderType)
					{
						break;
					}
					num++;
				}
				this.tbComment.Text = this.connectionData.Comment;
			}
			// If no item matched, num equals Count and the loop selects nothing; a negative
			// position also selects nothing.
			if (num <= this.lvProvides.Items.Count)
			{
				int num2 = 0;
				foreach (ListViewItem listViewItem2 in this.lvProvides.Items)
				{
					if (num2 == num)
					{
						// Selecting raises SelectedIndexChanged, which creates the provider
						// control and, since editConnection was already set above, loads the
						// stored connection string into it.
						listViewItem2.Selected = true;
						break;
					}
					num2++;
				}
			}
			if (this.editConnection)
			{
				// Locked so an edited connection keeps its provider type.
				this.lvProvides.Enabled = false;
			}
		}
		public int GetSelectedItem()
		{
			// Throws when nothing is selected, because SelectedIndices is then empty.
			return this.lvProvides.SelectedIndices[0];
		}
		public void Enabler()
		{
			if (this.lvProvides.SelectedItems.Count != 0)
			{
				this.btnOK.Enabled = true;
				return;
			}
			this.btnOK.Enabled = false;
		}
		public DbConnectionInfo DbConnectionInfo
		{
			get
			{
				return this.databaseConnectionInfo;
			}
			set
			{
				this.databaseConnectionInfo = value;
			}
		}
		public ConnectionData ConnectionData
		{
			get
			{
				return this.connectionData;
			}
			set
			{
				this.connectionData = value;
			}
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			// On invalid input the dialog stays open with no result set.
			if (!this.SetConnectionData())
			{
				return;
			}
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}
		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			DatabaseProvider databaseProvider = null;
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					// This also writes the form into ConnectionData, so a tested connection is
					// already stored even if the dialog is later cancelled.
					if (this.SetConnectionData() == false)
					{
						// Returning here still runs the finally block, which restores the cursor.
						return;
					}
					databaseProvider = ProviderFactory.CreateProvider(this.ConnectionData.ProviderType);
					if (this.ConnectionData.UseSSH)
					{
						// The SSH tunnel is opened before Connect, using the stored SSH connection
						// string and host name.
						databaseProvider.SSHConnect(this.ConnectionData.SSHConnectionString, this.ConnectionData.HostName);
					}
					databaseProvider.Connect(this.ConnectionData.ConnectionString);
					MessageBox.Show(this, "The connection was successfully established.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "The database connection failed:" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			finally
			{
				// The provider is disconnected whenever it was created, whether Connect succeeded
				// or threw.
				if (databaseProvider != null)
				{
					databaseProvider.Disconnect();
					databaseProvider = null;
				}
				Cursor.Current = Cursors.Default;
			}
		}
		private void cbDBEngine_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.Enabler();
			if (this.lvProvides.SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem listViewItem = this.lvProvides.SelectedItems[0];
			// A type with no image keeps the previous icon.
			if (listViewItem.ImageIndex != -1)
			{
				this.dbIcon.Image = this.imageList1.Images[listViewItem.ImageIndex];
			}
			ProviderType providerType = (ProviderType)listViewItem.Tag;
			this.lbCon.Text = providerType.FirstName() + " Connection";
			// A cached control is only brought to front; it is neither re-initialized nor reloaded
			// from connectionData.
			if (this.controls.ContainsKey(providerType))
			{
				UserControl userControl = this.controls[providerType];
				userControl.BringToFront();
				this.control = (BaseControl)userControl;
				return;
			}
			switch (providerType)
			{
			case ProviderType.MSAccess:
			{
				MSAccessControl mSAccessControl = new MSAccessControl();
				this.control = mSAccessControl;
				break;
			}
			case ProviderType.OleDb:
			{
				OleDbControl oleDbControl = new OleDbControl();
				this.control = oleDbControl;
				break;
			}
			case ProviderType.Oracle:
			{
				OracleControl oracleControl = new OracleControl();
				this.control = oracleControl;
				break;
			}
			case ProviderType.MySql:
			{
				MySqlControl mySqlControl = new MySqlControl();
				this.control = mySqlControl;
				break;
			}
			case ProviderType.FireBird:
			{
				FireBirdControl fireBirdControl = new FireBirdControl();
				this.control = fireBirdControl;
				break;
			}
			case ProviderType.SQLServer:
			{
				// SQL Server and SQL Azure share SqlServerControl, told apart by its SQLAzure
				// flag.
				SqlServerControl sqlServerControl = new SqlServerControl();
				sqlServerControl.SQLAzure = false;
				this.control = sqlServerControl;
				break;
			}
			case ProviderType.SQLite:
			{
				SQLiteControl sQLiteControl = new SQLiteControl();
				this.control = sQLiteControl;
				break;
			}
			case ProviderType.ODBC:
			{
				OdbcControl odbcControl = new OdbcControl();
				this.control = odbcControl;
				break;
			}
			case ProviderType.XmlDB:
			{
				XmlDbControl xmlDbControl = new XmlDbControl();
				this.control = xmlDbControl;
				break;
			}
			case ProviderType.PostgreSQL:
			{
				PostgreSQLControl postgreSQLControl = new PostgreSQLControl();
				this.control = postgreSQLControl;
				break;
			}
			case ProviderType.MongoDB:
			{
				MongoDbControl mongoDbControl = new MongoDbControl();
				this.control = mongoDbControl;
				break;
			}
			case ProviderType.DB2:
			{
				DB2Control dB2Control = new DB2Control();
				this.control = dB2Control;
				break;
			}
			case ProviderType.Informix:
			{
				InformixControl informixControl = new InformixControl();
				this.control = informixControl;
				break;
			}
			case ProviderType.Ingres:
			{
				IngresControl ingresControl = new IngresControl();
				this.control = ingresControl;
				break;
			}
			case ProviderType.EffiProz:
			{
				EfzControl efzControl = new EfzControl();
				this.control = efzControl;
				break;
			}
			case ProviderType.MSExcel:
			{
				MSExcelControl mSExcelControl = new MSExcelControl();
				this.control = mSExcelControl;
				break;
			}
			case ProviderType.File:
			{
				FileControl fileControl = new FileControl();
				this.control = fileControl;
				break;
			}
			case ProviderType.FoxPro:
			{
				FoxProControl foxProControl = new FoxProControl();
				this.control = foxProControl;
				break;
			}
			case ProviderType.dBase:
			{
				dBaseControl dBaseControl = new dBaseControl();
				this.control = dBaseControl;
				break;
			}
			case ProviderType.Shape:
				this.control = new ShapeFileControl();
				break;
			case ProviderType.CSV:
			{
				CSVControl cSVControl = new CSVControl();
				this.control = cSVControl;
				break;
			}
			case ProviderType.Netezza:
			{
				NetezzaControl netezzaControl = new NetezzaControl();
				this.control = netezzaControl;
				break;
			}
			case ProviderType.SqlAzure:
			{
				SqlServerControl sqlServerControl2 = new SqlServerControl();
				sqlServerControl2.SQLAzure = true;
				this.control = sqlServerControl2;
				break;
			}
			case ProviderType.NuoDB:
			{
				NuoDBControl nuoDBControl = new NuoDBControl();
				this.control = nuoDBControl;
				break;
			}
			}
			// Init runs before the stored settings are loaded and runs again at the end, after the
			// control is docked, added to the panel and cached.
			this.control.Init();
			if (this.editConnection)
			{
				// Only in edit mode: the stored connection string and SSH settings prefill the new
				// control.
				this.control.EditData(this.connectionData.ConnectionString, this.connectionData.UseSSH, this.connectionData.SSHConnectionString);
			}
			this.control.Dock = DockStyle.Fill;
			this.panelConnection.Controls.Add(this.control);
			this.control.BringToFront();
			// Cached so later selections of this type reuse the control, keeping what the user
			// typed.
			this.controls.Add(providerType, this.control);
			this.control.Init();
		}
		private bool SetConnectionData()
		{
			// If the control rejects its input, nothing in ConnectionData is changed.
			if (this.control.ValidateConnection() == false)
			{
				return false;
			}
			this.control.SetConnectionString();
			// DbConnectionInfo is the source for every field copied below, and stays readable by
			// the caller after the dialog closes.
			this.DbConnectionInfo = this.control.ConnectionInfo;
			this.ConnectionData.Comment = this.tbComment.Text;
			this.ConnectionData.HostName = this.DbConnectionInfo.Host;
			this.ConnectionData.UserName = this.DbConnectionInfo.Username;
			this.ConnectionData.Port = this.DbConnectionInfo.Port;
			this.ConnectionData.CharacterSet = this.DbConnectionInfo.CharacterSet;
			this.ConnectionData.ConnectionString = this.DbConnectionInfo.ConnectionString;
			this.ConnectionData.UseSSH = this.DbConnectionInfo.UseSSH;
			this.ConnectionData.SSHConnectionString = this.DbConnectionInfo.SshConnectionString;
			this.ConnectionData.DefaultDatabase = this.DbConnectionInfo.DatabaseName;
			this.ConnectionData.DatabaseFile = this.DbConnectionInfo.DatabaseFile;
			string text = string.Empty;
			// A non-empty custom name becomes a bracketed suffix, e.g. [Mine]; only the ODBC name
			// below uses it.
			if (this.ConnectionData.CustomConnectionName != string.Empty)
			{
				text = "[" + this.ConnectionData.CustomConnectionName + "]";
			}
			// The provider type comes from the list selection, not from the control.
			this.ConnectionData.ProviderType = (ProviderType)this.lvProvides.SelectedItems[0].Tag;
			switch (this.ConnectionData.ProviderType)
			{
			case ProviderType.MongoDB:
			case ProviderType.Oracle:
			case ProviderType.SQLServer:
			case ProviderType.SqlAzure:
			case ProviderType.PostgreSQL:
			case ProviderType.MySql:
			case ProviderType.FireBird:
			case ProviderType.Ingres:
			case ProviderType.Informix:
			case ProviderType.NuoDB:
			case ProviderType.DB2:
			case ProviderType.Netezza:
			{
				string text2 = this.DbConnectionInfo.Username;
				if (text2.Length == 0)
				{
					// An empty user name is shown as WinAuth in the display name.
					text2 = "WinAuth";
				}
				// Gives user@host/database followed by the provider's FirstName in parentheses,
				// e.g. user sa, host db01 and database Sales start the name as sa@db01/Sales.
				this.ConnectionData.ConnectionName = string.Format("{0}@{1}/{2} ({3})", new object[]
				{
					text2,
					this.DbConnectionInfo.Host,
					this.DbConnectionInfo.DatabaseName,
					this.ConnectionData.ProviderType.FirstName()
				});
				break;
			}
			case ProviderType.ODBC:
				// For ODBC the default database is cleared and the name is DatabaseName, then the
				// provider's FirstName in parentheses, then any custom suffix such as [Mine].
				this.ConnectionData.DefaultDatabase = "";
				this.ConnectionData.ConnectionName = string.Format("{0} ({1}){2}", this.DbConnectionInfo.DatabaseName, this.ConnectionData.ProviderType.FirstName(), text);
				break;
			case ProviderType.SQLite:
			case ProviderType.OleDb:
			case ProviderType.XmlDB:
			case ProviderType.EffiProz:
			case ProviderType.File:
			case ProviderType.MSExcel:
			case ProviderType.VistaDb:
			case ProviderType.CSV:
			case ProviderType.dBase:
			case ProviderType.FoxPro:
			case ProviderType.Paradox:
			case ProviderType.Shape:
				// With a file the name is file name, @, then full path, e.g. C:\data\a.db gives
				// a.db@C:\data\a.db plus the provider; otherwise the folder is used.
				if (this.DbConnectionInfo.DatabaseFile.Length > 0)
				{
					this.ConnectionData.ConnectionName = string.Format("{0}@{1} ({2})", Path.GetFileName(this.DbConnectionInfo.DatabaseFile), this.DbConnectionInfo.DatabaseFile, this.ConnectionData.ProviderType.FirstName());
				}
				else
				{
					this.ConnectionData.ConnectionName = string.Format("{0} ({1})", this.DbConnectionInfo.DatabaseFolder, this.ConnectionData.ProviderType.FirstName());
				}
				break;
			}
			// Provider types with no case in the switch, such as MSAccess, keep whatever
			// ConnectionName was already set.
			return true;
		}
	}
}
