/*
 * Shows the saved connections from a ConnectionCollection as rows in a details list view and lets
 * the user connect to, add, edit or delete one. The constructor only stores its collaborators, so
 * PopulateConnections must be called before the list shows anything. Each row keeps its
 * ConnectionData in Tag, and every action reads the first selected row's Tag. Connecting goes
 * through MainFrame, while add, edit and remove go through IConnectionService. The connect button
 * is enabled only while a row is selected.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using Cymevio.Framework.Services;
using DevComponents.DotNetBar;
using Cymevio.Framework.Data;
using System.Collections.Generic;

namespace Cymevio.Database.Main.Dialogs
{
	/// <summary>
	/// Connect to a server dialog
	/// </summary>
	public class ConnectDialog : Office2007Form
    {
        private IMessageService messageService;
        private MainFrame mainFrame;
        private IConnectionService connectionService;
        private ConnectionCollection connections;
        /// <summary>
        /// Holds the Application.Idle subscription so OnFormClosing can remove it; null means no
        /// subscription was made.
        /// </summary>
        private EventHandler idleHandler;
        public ConnectionData ConnectionData;
		private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX closeButton;
        private DevComponents.DotNetBar.ButtonX connectButton;
        private DevComponents.DotNetBar.Controls.ListViewEx connectionList;
		private System.Windows.Forms.ColumnHeader connectionColumn;
		private System.Windows.Forms.ImageList imageList;
        private DevComponents.DotNetBar.ButtonX addButton;
		private System.Windows.Forms.ColumnHeader commentsColumn;
		private System.Windows.Forms.ColumnHeader hostNameColumn;
        private System.Windows.Forms.Label selectedConnectionLabel;
        private DevComponents.DotNetBar.ButtonX editButton;
        private System.Windows.Forms.ContextMenuStrip connectionMenu;
        private System.Windows.Forms.ToolStripMenuItem connectMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
		private System.Windows.Forms.ColumnHeader sshColumn;
        private System.Windows.Forms.ToolStripSeparator menuSeparator2;
        private DevComponents.DotNetBar.ButtonX deleteButton;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent</param>
		public ConnectDialog(MainFrame parent, ConnectionCollection cons, IConnectionService conservice, IMessageService ims)
		{
			InitializeComponent();
			mainFrame = parent;
            messageService = ims;
			connectionService = conservice;
			connections = cons;
		}

        private void AttachIdleHandler()
        {
            idleHandler = new EventHandler(this.OnApplicationIdle);
            Application.Idle += new EventHandler(idleHandler);
        }

        private void OnApplicationIdle( object x, EventArgs y )
        {
            // Re-evaluated on every idle tick, so the connect button follows the selection even
            // when no selection event fires.
            if (connectionList.SelectedItems.Count == 0)
            {
                connectButton.Enabled = false;
                return;
            }
            connectButton.Enabled = true;
        }

        public void PopulateConnections()
        {
            try
            {
                // Clearing first makes each call a full rebuild, so calling it again after an add
                // does not duplicate rows.
                connectionList.Items.Clear();
                connectionList.BeginUpdate();
                ListViewItem item;
                string UseSSH;

                // Sub-items are added in column order: host name, SSH yes/no text, then comment.
                foreach (ConnectionData con in connections)
                {
                    item = new ListViewItem( con.ConnectionName );
                    item.ImageIndex = 0;
                    item.StateImageIndex = 0;
                    // Connect, EditCOn and DeleteCon all read the ConnectionData back from this
                    // Tag.
                    item.Tag = con;
                    item.SubItems.Add( con.HostName );
                    UseSSH = con.UseSSH ? Cymevio.Database.Main.Resources.Connected_Yes : Cymevio.Database.Main.Resources.Connected_No;
                    item.SubItems.Add( UseSSH );
                    item.SubItems.Add( con.Comment );
                    connectionList.Items.Add( item );
                }


                // Selecting the first row and focusing the list lets Enter connect at once; with
                // an empty collection nothing is selected and the connect button stays disabled.
                if (connectionList.Items.Count != 0)
                {
                    connectionList.Items[ 0 ].Selected = true;
                    connectionList.Select();
                }
            }
            finally
            {
                // Placed in finally so the list is not left in update mode if filling it throws.
                connectionList.EndUpdate();
            }
        }

        private void OnConnectClick( object x, EventArgs y ) 
        {
            Connect();
        }

        /// <summary>
        /// Every path returns false; a successful connect shows only as the dialog closing, and a
        /// refused one leaves it open.
        /// </summary>
        public bool Connect()
        {
            if (connectionList.SelectedItems.Count > 0)
            {
                ListViewItem item = connectionList.SelectedItems[ 0 ];
                if (item == null) return false;

                ConnectionData con = item.Tag as ConnectionData;

                if (mainFrame.Connect( con )) Close();
            }

            return false;
        }

        private void OnCloseClick( object x, EventArgs y )
        {
            Close();
        }

        /// <summary>
        /// When the selection clears, the label keeps the last selected name.
        /// </summary>
        private void OnSelectedIndexChanged( object x, EventArgs y )
        {
            if (connectionList.SelectedItems.Count == 0)
                connectButton.Enabled = false;
            else
                connectButton.Enabled = true;

            if (connectionList.SelectedItems.Count > 0)
            {
                ListViewItem item = connectionList.SelectedItems[ 0 ];
                selectedConnectionLabel.Text = item.Text;
            }
        }

        private void OnFormClosing( object x, FormClosingEventArgs y ) 
        {
            // Application.Idle is a static event, so without this removal the application would
            // keep calling into this form after it closes.
            if (idleHandler != null)
                Application.Idle -= new EventHandler(idleHandler);
        }

        private void OnAddClick( object x, EventArgs y )
        {
            AddConnection();
        }

        private void AddConnection()
        {
            // The dialog is passed to the service, then the whole list is rebuilt from the
            // collection so a new entry appears.
            connectionService.AddConnection( this );
            PopulateConnections();
        }

        private void OnListKeyPress( object x, KeyPressEventArgs y ) 
        {
            // Character 13 is carriage return, the Enter key.
            if (y.KeyChar == (char)13) Connect();
        }

        private void OnFormKeyDown( object x, KeyEventArgs y )
        {
            if (y.KeyCode == Keys.Return || y.KeyCode == Keys.Return)
                Connect();
        }

        private void OnEditClick(object x, EventArgs y)
        {
            EditCOn();
        }

        /// <summary>
        /// The list is not rebuilt afterwards, so a row shows its old text until
        /// PopulateConnections runs again.
        /// </summary>
        public void EditCOn()
        {
            if (connectionList.SelectedItems.Count > 0)
            {
                ListViewItem item = connectionList.SelectedItems[ 0 ];
                if (item == null) return;

                ConnectionData con = item.Tag as ConnectionData;

                connectionService.EditConnection( this, con );
            }
        }

        /// <summary>
        /// The entry is removed through the service first, then its row is dropped from the list
        /// without a rebuild.
        /// </summary>
        public void DeleteCon()
        {
            if (connectionList.SelectedItems.Count > 0)
            {
                ListViewItem item = connectionList.SelectedItems[ 0 ];
                if (item == null) return;

                ConnectionData con = item.Tag as ConnectionData;

                connectionService.RemoveConnection( con );

                item.Remove();
            }
        }

        /// <summary>
        /// The context menu items share the button logic, so both paths act on the same selected
        /// row.
        /// </summary>
        private void OnEditMenuClick( object x, EventArgs y )
        {
            EditCOn();
        }

        private void OnDeleteClick( object x, EventArgs y )
        {
            DeleteCon();
        }

        private void OnConnectMenuClick(object x, EventArgs y)
        {
            Connect();
        }


		/// <summary>
		/// Dispose of this instance
		/// </summary>
		/// <param name="disposing">Are we disposing ?</param>
		protected override void Dispose( bool disposing )
		{
			// components owns the context menu and the image list created in InitializeComponent.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout, this wires the events: the list connects on double-click and Enter, and
		/// the menu items share handlers with the buttons.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectDialog));
            this.closeButton = new DevComponents.DotNetBar.ButtonX();
            this.connectButton = new DevComponents.DotNetBar.ButtonX();
            this.connectionList = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.connectionColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hostNameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.sshColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.commentsColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.connectionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.addButton = new DevComponents.DotNetBar.ButtonX();
            this.selectedConnectionLabel = new System.Windows.Forms.Label();
            this.editButton = new DevComponents.DotNetBar.ButtonX();
            this.menuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteButton = new DevComponents.DotNetBar.ButtonX();
            this.connectionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(667, 370);
            this.closeButton.Name = "mBVCEUBU8";
            this.closeButton.Size = new System.Drawing.Size(67, 26);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // connectButton
            // 
            this.connectButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.connectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.connectButton.Location = new System.Drawing.Point(553, 370);
            this.connectButton.Name = "LrCw092oL";
            this.connectButton.Size = new System.Drawing.Size(108, 26);
            this.connectButton.TabIndex = 1;
            this.connectButton.Text = "Connect";
            this.connectButton.Click += new System.EventHandler(this.OnConnectClick);
            // 
            // connectionList
            // 
            this.connectionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionList.Border.Class = "ListViewBorder";
            this.connectionList.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.connectionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.connectionColumn,
            this.hostNameColumn,
            this.sshColumn,
            this.commentsColumn});
            this.connectionList.ContextMenuStrip = this.connectionMenu;
            this.connectionList.FullRowSelect = true;
            this.connectionList.Location = new System.Drawing.Point(1, 4);
            this.connectionList.MultiSelect = false;
            this.connectionList.Name = "r2yeZv1Pd9";
            this.connectionList.ShowItemToolTips = true;
            this.connectionList.Size = new System.Drawing.Size(733, 335);
            this.connectionList.SmallImageList = this.imageList;
            this.connectionList.TabIndex = 0;
            this.connectionList.UseCompatibleStateImageBehavior = false;
            this.connectionList.View = System.Windows.Forms.View.Details;
            this.connectionList.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.connectionList.DoubleClick += new System.EventHandler(this.OnConnectClick);
            this.connectionList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnListKeyPress);
            // 
            // connectionColumn
            // 
            this.connectionColumn.Text = "Connection";
            this.connectionColumn.Width = 500;
            // 
            // hostNameColumn
            // 
            this.hostNameColumn.Text = "Hostname";
            this.hostNameColumn.Width = 110;
            // 
            // sshColumn
            // 
            this.sshColumn.Text = "SSH?";
            this.sshColumn.Width = 65;
            // 
            // commentsColumn
            // 
            this.commentsColumn.Text = "Comments";
            this.commentsColumn.Width = 300;
            // 
            // connectionMenu
            // 
            this.connectionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectMenuItem,
            this.menuSeparator1,
            this.editMenuItem,
            this.menuSeparator2,
            this.removeMenuItem});
            this.connectionMenu.Name = "contextMenuStrip1";
            this.connectionMenu.Size = new System.Drawing.Size(174, 82);
            // 
            // connectMenuItem
            // 
            this.connectMenuItem.Image = ((System.Drawing.Image)(Cymevio.Database.Main.Images.connect16));
            this.connectMenuItem.Name = "qpGrCxHBG";
            this.connectMenuItem.Size = new System.Drawing.Size(173, 22);
            this.connectMenuItem.Text = "Connect to \"NULL\"";
            this.connectMenuItem.Click += new System.EventHandler(this.OnConnectMenuClick);
            // 
            // menuSeparator1
            // 
            this.menuSeparator1.Name = "KBJAi57kh";
            this.menuSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // editMenuItem
            // 
            this.editMenuItem.Name = "l4bTcKmJa";
            this.editMenuItem.Size = new System.Drawing.Size(173, 22);
            this.editMenuItem.Text = "Edit Connection";
            this.editMenuItem.Click += new System.EventHandler(this.OnEditMenuClick);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Image = ((System.Drawing.Image)(Cymevio.Database.Main.Images.delete_16));
            this.removeMenuItem.Name = "Rw32SuXZh";
            this.removeMenuItem.Size = new System.Drawing.Size(173, 22);
            this.removeMenuItem.Text = "Remove Connection";
            this.removeMenuItem.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MOqcb5FSx.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Class");
            this.imageList.Images.SetKeyName(1, "Constructor");
            // 
            // addButton
            // 
            this.addButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.addButton.Location = new System.Drawing.Point(9, 370);
            this.addButton.Name = "FV1SYWxvn";
            this.addButton.Size = new System.Drawing.Size(100, 26);
            this.addButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.addButton.TabIndex = 3;
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.OnAddClick);
            // 
            // selectedConnectionLabel
            // 
            this.selectedConnectionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedConnectionLabel.Location = new System.Drawing.Point(6, 340);
            this.selectedConnectionLabel.Name = "i0dUsvDTU";
            this.selectedConnectionLabel.Size = new System.Drawing.Size(728, 25);
            this.selectedConnectionLabel.TabIndex = 4;
            this.selectedConnectionLabel.Text = "---";
            // 
            // editButton
            // 
            this.editButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.editButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.editButton.Location = new System.Drawing.Point(125, 370);
            this.editButton.Name = "TsMYz8TJQ";
            this.editButton.Size = new System.Drawing.Size(100, 26);
            this.editButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.editButton.TabIndex = 5;
            this.editButton.Text = "Edit";
            this.editButton.Click += new System.EventHandler(this.OnEditClick);
            // 
            // menuSeparator2
            // 
            this.menuSeparator2.Name = "AQstHUzk2";
            this.menuSeparator2.Size = new System.Drawing.Size(170, 6);
            // 
            // deleteButton
            // 
            this.deleteButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.deleteButton.Location = new System.Drawing.Point(231, 370);
            this.deleteButton.Name = "u3WaeZBHi";
            this.deleteButton.Size = new System.Drawing.Size(100, 26);
            this.deleteButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.deleteButton.TabIndex = 6;
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // ConnectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 405);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.selectedConnectionLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.connectionList);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.closeButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "ConnectDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            this.connectionMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}		
	}
}
