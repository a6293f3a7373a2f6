/*
 * Displays query results as a WPF tree. Assigning the ObjectToVisualize dependency property raises
 * OnObjectChanged, which builds a TreeNode tree with either the Mongo helper or the
 * reflection-based helper. It then publishes the root's children through the TreeNodes property
 * for the XAML to bind to. InitControl supplies the services. PopulateData stores the provider and
 * visualizer helper, fills the description and item-count labels, and finally assigns the data,
 * which rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Database.Objects;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using Newtonsoft.Json;
using MongoDB.Bson.IO;
using Newtonsoft.Json.Linq;
using MongoDB.Bson.Serialization.Serializers;
using System.Web.Script.Serialization;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Interaction logic for TreeDataViewWpf.xaml
    /// </summary>
    public partial class TreeDataViewWpf : BaseTreeDataViewWpf
    {
        
        /// <summary>
        /// Registered with OnObjectChanged as its change callback, so each new value assigned
        /// triggers a full rebuild of the tree.
        /// </summary>
        public static readonly DependencyProperty ObjectToVisualizeProperty =
           DependencyProperty.Register("ObjectToVisualize", typeof(Object), typeof(TreeDataViewWpf),
               new PropertyMetadata(null, OnObjectChanged));
        public Object ObjectToVisualize
        {
            get
            {
                return GetValue(ObjectToVisualizeProperty);
            }
            set
            {
                SetValue(ObjectToVisualizeProperty, value);
            }
        }
               
        static void OnObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TreeDataViewWpf control = d as TreeDataViewWpf;            
            var dataTree = e.NewValue as Cymevio.Database.Objects.DataTree;
            TreeNode treeNode;
            // Only a DataTree whose provider reports MongoDb goes to the Mongo helper. Null, other
            // objects and DataTrees without a provider go to the reflection-based helper.
            if(dataTree != null && dataTree.Provider!=null && dataTree.Provider.ProviderType == ProviderType.MongoDb)
            {
                treeNode = MongoDataViewWpfHelper.CreateTree(e.NewValue);    
            }
            else
            {
                treeNode = ObjectDataTreeViewWpfHelper.CreateTree(e.NewValue);
            }
            // Only the children of the synthetic root are published, so the root node itself never
            // appears in the view.
            control.TreeNodes = treeNode.Children;                               
        }

        

        /// <summary>
        /// Has no change callback. Here it is set only by OnObjectChanged.
        /// </summary>
        public static readonly DependencyProperty TreeNodesProperty =
            DependencyProperty.Register("TreeNodes", typeof(List<TreeNode>), typeof(TreeDataViewWpf));

        public List<TreeNode> TreeNodes
        {
            get { return (List<TreeNode>)GetValue(TreeNodesProperty); }
            set { SetValue(TreeNodesProperty, value); }
        }

        #region private fields
        private bool supportsPaging;
        
        private bool canEditData;

        private string jsonCommand = "";
        #endregion

        public TreeDataViewWpf()
        {
            InitializeComponent();
        }        

        /// <summary>
        /// Resolves the message, application and main services from the provider. Unlike the other
        /// overload, it does not create a dataViewHelper.
        /// </summary>
        public void InitControl(Common.Framework.Services.IFrameworkServiceProvider serviceProvider)
        {
            this.ims = serviceProvider.GetService<Common.Framework.Services.IMessageService>();
            this.iapp = serviceProvider.GetService<Common.Framework.Services.IApplicationService>();
            this.ifsp = serviceProvider;
            this.mainService = this.ifsp.GetService<Framework.Services.IMainService>();
        }

        /// <summary>
        /// Takes the services directly and starts with a MongoDataViewHelper. PopulateData with a
        /// connection replaces that helper with one chosen for its provider.
        /// </summary>
        public void InitControl(Common.Framework.Services.IFrameworkServiceProvider ifsp, Common.Framework.Services.IApplicationService appSvc, Framework.Services.IMainService mainSvc, Common.Framework.Services.IMessageService ims, Common.Framework.Services.IFileSystem ifs)
        {

            this.dataViewHelper = new MongoDataViewHelper();
            this.ifsp = ifsp;
            this.iapp = appSvc;
            this.mainService = mainSvc;
            this.ims = ims;
        }

        
        public void PopulateData(ConnectionData cd, DataTree data, string name)
        {
            dataTree = data;

            this.DbProvider = cd != null ? cd.DbProvider : null;

            // A null name is stored as an empty string so that the description label below can use
            // its length.
            jsonCommand = name ?? "";

            this.dataViewHelper = DataViewHelperFactory.CreateObjectVisualizer(this.DbProvider, data);
            this.ObjectName = "Result";

            if (!string.IsNullOrEmpty(name))
            {
                // For "db.users.find()", firstIn is 3 and secondIn is 8, which gives "users". For
                // "db.users", there is no second dot, so the name becomes "db_users". With no dot
                // at all, firstIn is 0 and secondIn is -1, so the name is kept as it is.
                var firstIn = name.IndexOf('.') + 1;
                var secondIn = name.IndexOf('.', firstIn);
                if (firstIn != -1 && secondIn != -1)
                {
                    this.ObjectName = name.Substring(firstIn, (secondIn - firstIn));
                }
                else
                {
                    this.ObjectName = name.Replace(".", "_");
                }
            }

            // A command of 150 characters or more is cut to its first 150 characters plus "...".
            // For example, a 200-character command shows as 153 characters.
            lbDescription.Text = jsonCommand.Length < 150 ? jsonCommand : jsonCommand.Substring(0, 150) + "...";
            
            if (dataTree != null)
            {
                // Fills the base class's row-count format string with the number of top-level
                // items.
                lbItems.Text = String.Format(BaseTreeDataViewWpf.rowsCountStr, dataTree.Items.Count);
            }
            else
            {
                lbItems.Text = "";
            }

            // Assigning the dependency property triggers OnObjectChanged, which rebuilds the tree
            // from this data.
            this.ObjectToVisualize = data;                                        
        }       

        public override void PopulateData(DataTree data)
        {            
            // Relies on dataViewHelper having already been set, either by InitControl or by the
            // connection overload of PopulateData.
            this.ObjectToVisualize = data;
            lbItems.Text = "Items:" + this.dataViewHelper.Count.ToString();            
        }       
    }
}
