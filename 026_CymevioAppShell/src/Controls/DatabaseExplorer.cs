/*
 * Shows the project's database connections as top-level nodes in a tree and lets the user add,
 * edit, remove, connect, disconnect and activate them. InitControl must run first: it fetches the
 * connection, localization and project services, builds the connection context menu and creates
 * the view model that owns the tree's items. InitProject then fills the tree from a project and
 * enables the connection buttons. Later additions and removals in the project's connection
 * collection are mirrored into the view model by connections_CollectionChanged. Expanding or
 * double-clicking a node either connects it, for connection nodes, or asks the view model to
 * populate its children, with two flags keeping the handlers from re-entering each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cymevio.App.Shell.ViewModels;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Shared.Win;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Form = System.Windows.Forms.Form;
using Color = System.Drawing.Color;

namespace Cymevio.App.Shell.Controls
{
  public partial class DatabaseExplorer : BaseWorkControlWpf
  {
    #region members
    public bool IsConnected = false;
    public AppInfo appInfo;
    IConnectionService ics;
    ILocalizationProvider localizer;
    private System.Drawing.Image folderClosed;
    private System.Drawing.Image folderOpen;

    private ContextMenu cmsCommon = new ContextMenu();
    /// <summary>
    /// Shared menu with Activate, Connect and Disconnect, built in InitControl and attached to
    /// every connection node in InitProject.
    /// </summary>
    private ContextMenu cmsConn = new ContextMenu();
    /// <summary>
    /// Taken from the view model in InitControl rather than created here.
    /// </summary>
    Logic.AppCommandManager cmdManager;
    
    public Form mainFrame;
    public Window mainWindow;

    /// <summary>
    /// Owns the Items collection behind the tree and serves as the control's DataContext.
    /// </summary>
    public DatabaseExplorerViewModel serverExpViewModel;
    /// <summary>
    /// The node currently shown in bold; ActiveConnection resets it to normal weight before marking
    /// a new one.
    /// </summary>
    Node _activeConnectioNode;

    // used to determine if the expand event was triggered by mouse double click, in that case
    // we want to suppress the expand event since the mouse clock will do an expand plus some other stuff
    bool expandShield = false;
    /// <summary>
    /// Set while a double click is being handled, so Expanded events it causes are ignored by
    /// mainTreeView_Expanded.
    /// </summary>
    bool mouseDoubleClickShield = false;

    /// <summary>
    /// These defaults are replaced with localized text in InitControl.
    /// </summary>
    public string ActiveStr = "Active";
    public string RefreshStr = "Refresh";


    #endregion members


    #region initialization
    public DatabaseExplorer()
    {
      InitializeComponent();
      folderClosed = ImageLib.Folder16;
      folderOpen = ImageLib.FolderOpenState16;
    }

    /// <summary>
    /// InitBaseControl runs before the services are fetched. The view model is created last,
    /// becomes the DataContext, and shares its command manager through cmdManager.
    /// </summary>
    public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, Common.Framework.Services.IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
    {
      // keep the parent, for later use
      mainFrame = parent;

      // initialize base class members
      this.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);

      this.ics = ifsp.GetService<IConnectionService>();
      this.localizer = ifsp.GetService<ILocalizationProvider>();
      this.projectService = ifsp.GetService<IProjectService>();

      // init context menu
      MenuItem activateMenuItem = new MenuItem();
      activateMenuItem.Header = this.localizer.Localize("Common", "Activate", "Activate");
      activateMenuItem.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.action);
      activateMenuItem.Click += new RoutedEventHandler(activateToolStripMenuItem_Click);
      this.cmsConn.Items.Add(activateMenuItem);
      this.cmsConn.Items.Add(new Separator());

      MenuItem connectMenuItem = new MenuItem();
      connectMenuItem.Header = this.localizer.Localize("Common", "Connect", "Connect");
      connectMenuItem.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.connect16);
      connectMenuItem.Click += new RoutedEventHandler(connectMenuItem_Click);
      this.cmsConn.Items.Add(connectMenuItem);
      this.cmsConn.Items.Add(new Separator());

      MenuItem disconnectMenuItem = new MenuItem();
      disconnectMenuItem.Header = this.localizer.Localize("Common", "Disconnect", "Disconnect");
      disconnectMenuItem.Icon = ImageUtil.ConvertToWpfImage(Cymevio.App.Shell.Properties.Resources.disconnect16);
      disconnectMenuItem.Click += new RoutedEventHandler(disconnectMenuItem_Click);
      this.cmsConn.Items.Add(disconnectMenuItem);

      // The connection buttons stay disabled until InitProject has loaded a project.
      this.btnRemoveConn.IsEnabled = false;
      this.btnAddConn.IsEnabled = false;
      this.btnEditConn.IsEnabled = false;

      this.ActiveStr = localizer.Localize("Common", "Active", "Active");
      this.RefreshStr = localizer.Localize("Common", "Refresh", "Refresh");

      // init view model
      this.serverExpViewModel = new DatabaseExplorerViewModel(mainTreeView, locProvider, ifsp, this.projectService, this.mainService, ims, appInfo);
      this.cmdManager = this.serverExpViewModel.cmdManager;
      this.DataContext = this.serverExpViewModel;
    }

    /// <summary>
    /// The first connection whose name equals project.ActiveConnection is activated, or the very
    /// first connection when ActiveConnection is empty. Example: connections A, B and C with
    /// ActiveConnection "B" activate B and stop checking; an empty name activates A; a name
    /// matching none activates nothing.
    /// </summary>
    public void InitProject(NProjectDefinition project, AppInfo appInfo)
    {
      this.appInfo = appInfo;
      // init buttons
      btnAddConn.IsEnabled = true;
      btnEditConn.IsEnabled = true;
      btnRemoveConn.IsEnabled = true;

      serverExpViewModel.Items.Clear();
      bool isActiveConSet = false;
      // Later additions and removals in the project's connection list reach
      // connections_CollectionChanged.
      project.ConnectionContainer.Connections.CollectionChanged += new NotifyCollectionChangedEventHandler(connections_CollectionChanged);

      foreach (ConnectionData cd in project.ConnectionContainer.Connections)
      {
        Node item = new Node(null, cd);
        item.ContextMenu = cmsConn;
        // The node is added before activation because ActiveConnection looks for it in
        // mainTreeView.Items.
        serverExpViewModel.Items.Add(item);

        if (!isActiveConSet)
        {
          if (project.ActiveConnection == string.Empty || cd.ConnectionName == project.ActiveConnection)
          {
            ActiveConnection(cd);
            isActiveConSet = true;
          }
        }
      }
    }



    /// <summary>
    /// Only the first element of NewItems or OldItems is handled, and actions other than Add and
    /// Remove are ignored. For a removal, the top-level node whose Tag is the removed
    /// ConnectionData is found with == and removed from the view model; if none matches, null is
    /// passed to Remove.
    /// </summary>
    void connections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        var newItem = e.NewItems[0] as ConnectionData;
        serverExpViewModel.AddConnection(newItem);
      }
      else if (e.Action == NotifyCollectionChangedAction.Remove)
      {

        ConnectionData oldItem = e.OldItems[0] as ConnectionData;
        Node remItem = null;
        // loop over all nodes to get the one we should remove
        foreach (Node item in this.mainTreeView.Items)
        {
          if (item.Tag as ConnectionData == oldItem)
          {
            remItem = item;
            break;
          }
        }
        serverExpViewModel.Items.Remove(remItem);
      }

    }


    /// <summary>
    /// When a connection is renamed, the view model's node for that connection takes the new name
    /// as its text.
    /// </summary>
    void cd_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      ConnectionData cd = sender as ConnectionData;

      if (e.PropertyName.Equals("ConnectionName"))
        {
          Node nd = serverExpViewModel.GetConnectionNode(cd);
          nd.Text = cd.ConnectionName;
        }
    }

    #endregion  initialization


    public void Clear()
    {
      // Clears the tree's items directly, not the view model's collection.
      mainTreeView.Items.Clear();
    }


    #region custom methods

    private void copyNameToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;

      if (node == null)
        return;
      this.CopytoClipboard(node.Text);
    }



    private void expandToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;
    }



    /// <summary>
    /// The selected node's Tag is read as a DBase, whose provider the export dialog uses; any
    /// exception while opening the dialog is shown in an error dialog instead of propagating.
    /// </summary>
    private void exportToDatabaseToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;

      if (node == null)
        return;
      try
      {
        DBase dBase = node.Tag as DBase;
        DataExportDialog.Show("Document Export", mainService, dBase.DbProvider, ims, true);
      }
      catch (Exception ex)
      {
        ims.ShowErrorDialog(ex);
      }
    }


    private void activateToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;

      // Only connection nodes can be activated; other nodes and an empty selection are ignored.
      if (node == null || (!(node.Tag is ConnectionData)))
        return;

      ConnectionData cd = node.Tag as ConnectionData;
      ActiveConnection(cd);
    }

    /// <summary>
    /// The connection service is updated first and unconditionally. The previous bold node and the
    /// status label are then reset, and top-level nodes are scanned for one whose Tag is cd. On a
    /// match the node is bolded and remembered, and the project records the connection name and is
    /// marked dirty. If no node matches, the service still holds cd but the project and tree are
    /// left unchanged.
    /// </summary>
    public void ActiveConnection(ConnectionData cd)
    {
      // set the active connection
      this.ics.ActiveConnection = cd;
      if (_activeConnectioNode != null)
      {
        _activeConnectioNode.FontWeight = System.Windows.FontWeights.Normal;
        currentConn.Content = "";
      }

      // update the UI (highlight the node in the tree)
      foreach (Node node in this.mainTreeView.Items)
      {
        if (node.Tag == cd)
        {
          node.FontStyle = System.Windows.FontStyles.Normal;
          node.FontWeight = System.Windows.FontWeights.Bold;
          _activeConnectioNode = node;
          base.projectService.Project.ActiveConnection = cd.ConnectionName;
          base.projectService.Project.IsDirty = true;
          currentConn.Content = "Active: " + cd.ConnectionName;
          break;
        }
      }
    }
    #endregion custom methods

    #region event handler
    private void btnAddConn_Click(object sender, RoutedEventArgs e)
    {
      this.ics.AddConnection();
    }

    /// <summary>
    /// Edit, remove and disconnect act on the ConnectionData the view model maps from the selected
    /// node, and do nothing when nothing is selected.
    /// </summary>
    private void btnEditConn_Click(object sender, RoutedEventArgs e)
    {
      if (this.mainTreeView.SelectedItem == null)
        return;
      ConnectionData cd = serverExpViewModel.GetConnection((Node)this.mainTreeView.SelectedItem);
      this.ics.EditConnection(null, cd);
    }

    private void btnRemoveConn_Click(object sender, RoutedEventArgs e)
    {
      if (this.mainTreeView.SelectedItem == null)
        return;
      ConnectionData cd = serverExpViewModel.GetConnection((Node)this.mainTreeView.SelectedItem);
      this.ics.RemoveConnection(cd);
    }

    private void btnDisconnect_Click(object sender, RoutedEventArgs e)
    {
      if (this.mainTreeView.SelectedItem == null)
        return;
      ConnectionData cd = serverExpViewModel.GetConnection((Node)this.mainTreeView.SelectedItem);
      this.ics.Disconnect(cd);
    }

    private void collapseToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;

      if (node == null)
        return;

      node.CollapseAll();
    }

    private void expanAllToolStripMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;

      if (node == null)
        return;

      node.ExpandAll();
    }
    private void connectMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;
      if (node == null)
        return;
      // A node whose Tag is not ConnectionData passes null to Connect.
      ics.Connect(node.Tag as ConnectionData);
    }

    private void disconnectMenuItem_Click(object sender, RoutedEventArgs e)
    {
      Node node = (Node)this.mainTreeView.SelectedItem;
      if (node == null)
        return;
      ConnectionData cd = node.Tag as ConnectionData;
      this.ics.Disconnect(cd);
    }

    /// <summary>
    /// Both shields suppress expansions caused by ExpandItems or by a double click. Connection
    /// nodes are skipped here, so expanding them does not connect.
    /// </summary>
    private void mainTreeView_Expanded(object sender, RoutedEventArgs e)
    {
      if (expandShield)
        return;

      if (this.mouseDoubleClickShield)
        return;

      Node node = (e.OriginalSource as TreeViewItem).Header as Node;
      if (node == null || node.Tag is ConnectionData)
        return;
      ExpandItems(node, false, false);
    }

    /// <summary>
    /// Connection nodes are connected through the connection service; all other nodes have their
    /// children filled by the view model, with refresh and createManager passed through.
    /// expandShield stays set during the call so any Expanded events raised while populating are
    /// ignored.
    /// </summary>
    private void ExpandItems(Node node, bool refresh, bool createManager)
    {
      if (node == null)
        return;
      
      expandShield = true;

      try
      {
        if (node.Tag is ConnectionData)
        {
          ics.Connect(node.Tag as ConnectionData);
        }
        else
        {
          this.serverExpViewModel.PopulateChildItems(node, refresh, createManager);
        }
      }
      finally
      {
        // The shield is released even if the call above throws.
        expandShield = false;
      }
    }

    /// <summary>
    /// Both branches create a manager; refresh is requested only when the node has no children yet.
    /// Example: a node with 0 child nodes calls ExpandItems(node, true, true), one with 3 calls
    /// ExpandItems(node, false, true).
    /// </summary>
    private void mainTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (expandShield)
        return;
      if (this.mainTreeView.SelectedItem == null)
        return;
      
      mouseDoubleClickShield = true;

      Node node = (Node)this.mainTreeView.SelectedItem;
      if (node.Nodes.Count == 0)
        ExpandItems(node, true, true);
      else
        ExpandItems(node, false, true);

      mouseDoubleClickShield = false;
    }

    private void mainTreeView_MouseDown(object sender, MouseButtonEventArgs e)
    {
    }

    /// <summary>
    /// The tree's context menu follows the selected node and is copied as is, so a node without a
    /// menu leaves the tree without one.
    /// </summary>
    private void mainTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      Node node = this.mainTreeView.SelectedItem as Node;
      if (node == null)
        return;
      this.mainTreeView.ContextMenu = node.ContextMenu;
    }

    private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
    {
    
    }

    #endregion event handler
  }
}
