/*
 * Lets the user pick a project file and build its list of database connections, then saves the
 * project through the connection service. Show creates the dialog and, when editing an existing
 * project, calls InitProject to load the service's current project into the list and lock the file
 * name. New, Edit and Delete change both the ListView, whose item Tags hold the ConnectionData
 * objects, and the project's Connections collection. For a new project they also change SubItems.
 * OnOk writes the path and name into the project, hands it to the connection service and
 * ProjectManager, and saves. An Application.Idle handler keeps the button states current until the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Gui;
using Cymevio.Database.Main.Data.Project;
using System.IO;
using Cymevio.Common.Logic;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Main.Properties;
using Cymevio.Database.Shared.Logic;
using Cymevio.Framework.Data;
using Cymevio.Framework.Dialogs;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
	/// <summary>
	/// Summary description for ProjectSetupDialog.
	/// </summary>
	public class ProjectSetupDialog : DevComponents.DotNetBar.Office2007Form
	{
		/// <summary>
		/// The delegate is kept in a field so that OnClosing can remove this same instance from the
		/// static Idle event, which would otherwise keep the dialog referenced after it closes.
		/// </summary>
		private EventHandler appIdleEvent;
		private IConnectionService connectionService;
		private Form m_Parent;
		/// <summary>
		/// When true, added and removed connections are also mirrored into data.SubItems.
		/// </summary>
		private bool newproject;
		/// <summary>
		/// This starts as an empty project for the new-project case, and InitProject replaces it
		/// with the service's current project object.
		/// </summary>
		private ProjectData data = new ProjectData();
		private IMessageService messageService;
		/// <summary>
		/// Static, so it is shared by all instances: it holds the index returned by the connection
		/// form after the last new connection, and the constructor overwrites it with the caller's
		/// lastItem.
		/// </summary>
		public static int lastSelectedItem = 0;
		private ConnectionData connectionInfo;

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.ButtonX m_Ok;
		private System.Windows.Forms.Label m_projectLabel;
		private DevComponents.DotNetBar.ButtonX m_Cancel;
		private DevComponents.DotNetBar.ButtonX m_save;
		private DevComponents.DotNetBar.Controls.TextBoxX m_projectname;
		private DevComponents.DotNetBar.Controls.ListViewEx m_connectionList;
		private System.Windows.Forms.ColumnHeader m_columnName;
		private System.Windows.Forms.GroupBox m_connectionGroup;
		private DevComponents.DotNetBar.ButtonX m_editbtn;
		private DevComponents.DotNetBar.ButtonX m_newbtn;
		private System.Windows.Forms.GroupBox m_projectGroup;
		private System.Windows.Forms.ColumnHeader m_columnProvider;
		private System.Windows.Forms.ColumnHeader m_columnHost;
		private DevComponents.DotNetBar.ButtonX m_deletebtn;
		private System.Windows.Forms.ContextMenuStrip m_contextMenu;
		private System.Windows.Forms.ToolStripMenuItem m_editMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_menuSeparator;
		private System.Windows.Forms.ToolStripMenuItem m_deleteMenuItem;
		private System.Windows.Forms.ColumnHeader m_columnComment;

		public ProjectSetupDialog( Form parent, IConnectionService conservice, IMessageService ims, bool newProject, int lastItem  )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Parent = parent;
			m_editbtn.Enabled = false;
			connectionService = conservice;
			messageService = ims;
			lastSelectedItem = lastItem;
			newproject = newProject;

			appIdleEvent = new EventHandler( OnAppIdle );
			System.Windows.Forms.Application.Idle+= appIdleEvent;
		}

		#region OnEventIdle

		/// <summary>
		/// Runs whenever the message loop goes idle. OK needs a non-empty file name, and Edit and
		/// Delete need a selected row.
		/// </summary>
		private void OnAppIdle( Object sender, EventArgs args )
		{
			m_Ok.Enabled = m_projectname.Text.Length > 0;
			m_editbtn.Enabled = m_connectionList.SelectedItems.Count > 0;
			m_deletebtn.Enabled = m_editbtn.Enabled;
		}

		#endregion

		public ConnectionData ConnectionData
		{
			get { return connectionInfo; }
			set { connectionInfo = value; }
		}

		public void InitProject()
		{
			// data now refers to the same object as ProjectCurrent, so the connection edits below
			// act on the service's project directly.
			data = connectionService.ProjectCurrent;
			m_projectname.Text = connectionService.ProjectCurrent.ProjectFullPath;
			// The name box and Save button are disabled, so an existing project keeps its file
			// path.
			m_projectname.Enabled = false;
			m_save.Enabled = false;

			m_connectionList.Items.Clear();
			foreach( ConnectionData connection in connectionService.ProjectCurrent.Connections )
				AddConnectionToList( connection );
		}

		private ConnectionData GetCurrentConnection()
		{
			// Returns null when nothing is selected, or when the Tag is not a ConnectionData.
			if( m_connectionList.SelectedItems.Count == 0 )
				return null;
			ListViewItem	item = m_connectionList.SelectedItems[0];
			return item.Tag as ConnectionData;
		}

		private void AddConnectionToList( ConnectionData connection )
		{
			// Subitems follow the column order name, provider, host, comment. OnEdit relies on
			// this order when it indexes SubItems[2] and [3].
			ListViewItem	newItem = new ListViewItem( connection.ConnectionName );
			newItem.Tag = connection;
			newItem.SubItems.Add( connection.ProviderType.ToString() );
			newItem.SubItems.Add( connection.HostName );
			newItem.SubItems.Add( connection.Comment );
			m_connectionList.Items.Add( newItem );
		}

		private void OnNewConnection(object sender, System.EventArgs e)
		{
			// The setup form fills this fresh object in place. If the user cancels, the object is
			// simply dropped.
			connectionInfo = new ConnectionData();
			using( ConnectionSetupForm	newCon = new ConnectionSetupForm( this, ApplicationManager.Providers ) )
			{	   
				newCon.EditData(connectionInfo, lastSelectedItem );
				if( newCon.ShowDialog(m_Parent) == DialogResult.OK )
				{
					AddConnectionToList( connectionInfo );
					data.Connections.AddItem( connectionInfo );
					if ( newproject )
						data.SubItems.Add(connectionInfo);
					this.ConnectionData = newCon.ConnectionData;
					// Remembers the entry selected in the connection form so the next new
					// connection starts on it.
					lastSelectedItem = newCon.GetSelectedItem();
				}
			}
		}

		private void OnOk(object sender, System.EventArgs e)
		{
			data.ProjectFullPath = this.m_projectname.Text;
			// For example, a path ending in Sales.sqlp gives the project name Sales.
			data.ProjectName = System.IO.Path.GetFileNameWithoutExtension(data.ProjectFullPath);
			connectionService.ProjectCurrent = data;
			ProjectManager.CurrentProject = data;
			connectionService.SaveProject();
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void OnEdit(object sender, System.EventArgs e)
		{
			if( m_connectionList.SelectedItems.Count == 0 )
				return;
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				ListViewItem	lvItem = m_connectionList.SelectedItems[0];
				ConnectionData	cdEdit = lvItem.Tag as ConnectionData;
				if( cdEdit == null )
					return;
				using( ConnectionSetupForm connectionForm = 
						 new ConnectionSetupForm( this, ApplicationManager.Providers ) )
				{
					// The connection form edits cdEdit in place, so this snapshot is taken first.
					// On Cancel, every writable public property declared directly on
					// ConnectionData is copied back from it; inherited properties are not
					// restored.
					ConnectionData	cd = cdEdit.DeepClone() as ConnectionData;

					connectionForm.EditData( cdEdit, 0 );
					// Any result other than Cancel keeps the edits and refreshes the row.
					if( connectionForm.ShowDialog(m_Parent) != DialogResult.Cancel )
					{
						lvItem.Text = cdEdit.ConnectionName;
						lvItem.Tag = cdEdit;
						lvItem.SubItems[2].Text = cdEdit.HostName;
						lvItem.SubItems[3].Text = cdEdit.Comment;
					}
					else if( cd != null )
						foreach( var p in typeof( ConnectionData ).GetProperties( System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly ) )
							if( p.CanWrite )
								p.SetValue( cdEdit, p.GetValue( cd ) );
				}
			}
			finally
			{
				// Runs on every exit path, including the early return for a missing Tag.
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void OnDelete(object sender, System.EventArgs e)
		{
			if( m_connectionList.SelectedItems.Count > 0 )
			{
				foreach( ListViewItem	lvItem in m_connectionList.SelectedItems )
				{
					ConnectionData	cdDelete = lvItem.Tag as ConnectionData;

					// Each selected connection is removed from the project, from the list and from
					// the connection service.
					data.Connections.Remove( cdDelete );
					if ( newproject )
						data.SubItems.Remove( cdDelete );
					m_connectionList.Items.Remove( lvItem );
					connectionService.RemoveConnection(cdDelete);
				}
			}
		}

		public static DialogResult Show( Form parent, IConnectionService conservice, IMessageService ims,   bool initproject , int lastItem )
		{
			DialogResult result = DialogResult.None;

			// A true initproject means an existing project is edited, so the dialog is created
			// with newProject false.
			using(ProjectSetupDialog	setupDlg = new ProjectSetupDialog( parent, conservice, ims, !initproject, lastItem ))
			{
				if( initproject )
					setupDlg.InitProject();

				result = setupDlg.ShowDialog( parent );
			}
			return result;
		}

		private void SaveUserList(object sender, EventArgs args)
		{
			// The save dialog opens in the ProgramData folder. The chosen path goes into the
			// read-only name box, which enables OK on the next idle pass.
			string	initialPath = KnownFolders.ProgramData; 
			string	filename = GuiUtil.SaveFile( this, 
										@"perls pro Project (*.sqlp)|*.sqlp|All Files (*.*)|*.*", 
										initialPath);
			m_projectname.Text = filename;
		}

		private void OnClosing(object sender, FormClosingEventArgs args)
		{
			System.Windows.Forms.Application.Idle -= appIdleEvent;
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnLoad(object sender, EventArgs e)
		{

		}

		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			// Pressing Enter runs the same steps as the OK button, including saving the project.
			if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == Keys.Return)
				this.OnOk(sender, e);
		}

		protected override void Dispose( bool disposing )
		{
			// components holds the context menu, which is disposed together with the form.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSetupDialog));
			this.m_Ok = new DevComponents.DotNetBar.ButtonX();
			this.m_projectLabel = new System.Windows.Forms.Label();
			this.m_Cancel = new DevComponents.DotNetBar.ButtonX();
			this.m_save = new DevComponents.DotNetBar.ButtonX();
			this.m_connectionGroup = new System.Windows.Forms.GroupBox();
			this.m_deletebtn = new DevComponents.DotNetBar.ButtonX();
			this.m_connectionList = new DevComponents.DotNetBar.Controls.ListViewEx();
			this.m_columnName = new System.Windows.Forms.ColumnHeader();
			this.m_columnProvider = new System.Windows.Forms.ColumnHeader();
			this.m_columnHost = new System.Windows.Forms.ColumnHeader();
			this.m_columnComment = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_editbtn = new DevComponents.DotNetBar.ButtonX();
			this.m_newbtn = new DevComponents.DotNetBar.ButtonX();
			this.m_projectname = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.m_projectGroup = new System.Windows.Forms.GroupBox();
			this.m_connectionGroup.SuspendLayout();
			this.m_contextMenu.SuspendLayout();
			this.m_projectGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Ok
			// 
			this.m_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_Ok, "m_Ok");
			this.m_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_Ok.Name = "m_Ok";
			this.m_Ok.Click += new System.EventHandler(this.OnOk);
			// 
			// m_projectLabel
			// 
			resources.ApplyResources(this.m_projectLabel, "m_projectLabel");
			this.m_projectLabel.Name = "m_projectLabel";
			// 
			// m_Cancel
			// 
			this.m_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_Cancel, "m_Cancel");
			this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// m_save
			// 
			this.m_save.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_save, "m_save");
			this.m_save.Name = "m_save";
			this.m_save.Click += new System.EventHandler(this.SaveUserList);
			// 
			// m_connectionGroup
			// 
			resources.ApplyResources(this.m_connectionGroup, "m_connectionGroup");
			this.m_connectionGroup.Controls.Add(this.m_deletebtn);
			this.m_connectionGroup.Controls.Add(this.m_connectionList);
			this.m_connectionGroup.Controls.Add(this.m_editbtn);
			this.m_connectionGroup.Controls.Add(this.m_newbtn);
			this.m_connectionGroup.Name = "m_connectionGroup";
			this.m_connectionGroup.TabStop = false;
			// 
			// m_deletebtn
			// 
			this.m_deletebtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_deletebtn, "m_deletebtn");
			this.m_deletebtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.m_deletebtn.Name = "m_deletebtn";
			this.m_deletebtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.m_deletebtn.Click += new System.EventHandler(this.OnDelete);
			// 
			// m_connectionList
			// 
			resources.ApplyResources(this.m_connectionList, "m_connectionList");
			this.m_connectionList.Border.Class = "ListViewBorder";
			this.m_connectionList.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.m_connectionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.m_columnName,
				this.m_columnProvider,
				this.m_columnHost,
				this.m_columnComment});
			this.m_connectionList.ContextMenuStrip = this.m_contextMenu;
			this.m_connectionList.FullRowSelect = true;
			this.m_connectionList.Name = "m_connectionList";
			this.m_connectionList.UseCompatibleStateImageBehavior = false;
			this.m_connectionList.View = System.Windows.Forms.View.Details;
			// 
			// m_columnName
			// 
			resources.ApplyResources(this.m_columnName, "m_columnName");
			// 
			// m_columnProvider
			// 
			resources.ApplyResources(this.m_columnProvider, "m_columnProvider");
			// 
			// m_columnHost
			// 
			resources.ApplyResources(this.m_columnHost, "m_columnHost");
			// 
			// m_columnComment
			// 
			resources.ApplyResources(this.m_columnComment, "m_columnComment");
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_editMenuItem,
				this.m_menuSeparator,
				this.m_deleteMenuItem});
			this.m_contextMenu.Name = "m_contextMenu";
			resources.ApplyResources(this.m_contextMenu, "m_contextMenu");
			// 
			// m_editMenuItem
			// 
			this.m_editMenuItem.Name = "m_editMenuItem";
			resources.ApplyResources(this.m_editMenuItem, "m_editMenuItem");
			this.m_editMenuItem.Click += new System.EventHandler(this.OnEdit);
			// 
			// m_menuSeparator
			// 
			this.m_menuSeparator.Name = "m_menuSeparator";
			resources.ApplyResources(this.m_menuSeparator, "m_menuSeparator");
			// 
			// m_deleteMenuItem
			// 
			this.m_deleteMenuItem.Name = "m_deleteMenuItem";
			resources.ApplyResources(this.m_deleteMenuItem, "m_deleteMenuItem");
			this.m_deleteMenuItem.Click += new System.EventHandler(this.OnDelete);
			// 
			// m_editbtn
			// 
			this.m_editbtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_editbtn, "m_editbtn");
			this.m_editbtn.Name = "m_editbtn";
			this.m_editbtn.Click += new System.EventHandler(this.OnEdit);
			// 
			// m_newbtn
			// 
			this.m_newbtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.m_newbtn, "m_newbtn");
			this.m_newbtn.Name = "m_newbtn";
			this.m_newbtn.Click += new System.EventHandler(this.OnNewConnection);
			// 
			// m_projectname
			// 
			resources.ApplyResources(this.m_projectname, "m_projectname");
			this.m_projectname.BackColor = System.Drawing.SystemColors.Window;
			this.m_projectname.Border.Class = "TextBoxBorder";
			this.m_projectname.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.m_projectname.Name = "m_projectname";
			this.m_projectname.ReadOnly = true;
			// 
			// m_projectGroup
			// 
			this.m_projectGroup.Controls.Add(this.m_projectname);
			this.m_projectGroup.Controls.Add(this.m_save);
			this.m_projectGroup.Controls.Add(this.m_projectLabel);
			resources.ApplyResources(this.m_projectGroup, "m_projectGroup");
			this.m_projectGroup.Name = "m_projectGroup";
			this.m_projectGroup.TabStop = false;
			// 
			// ProjectSetupDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_Cancel;
			this.Controls.Add(this.m_projectGroup);
			this.Controls.Add(this.m_Ok);
			this.Controls.Add(this.m_connectionGroup);
			this.Controls.Add(this.m_Cancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectSetupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.OnLoad);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
			this.m_connectionGroup.ResumeLayout(false);
			this.m_contextMenu.ResumeLayout(false);
			this.m_projectGroup.ResumeLayout(false);
			this.m_projectGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
