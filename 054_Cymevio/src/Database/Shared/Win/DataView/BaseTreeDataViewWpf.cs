/*
 * Base WPF data viewer that holds public tree-view state: the data tree and its copy, helper,
 * filter settings, paging values and a real-time timer. Its PopulateData is an empty virtual
 * method that subclasses override to load a DataTree.
 */
namespace Cymevio.Database.Shared.Win.DataView
{
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Framework.Services;
    using Cymevio.Common.Framework.Services;
    using System.Windows.Controls;

    public class BaseTreeDataViewWpf : BaseDataViewerWpf
    {
        public DataTree dataTree;
        public DataTree dataTreeCopy;
        public IDataViewHelper dataViewHelper;
        public TreeFilterSettings filterSettins;
        public Cymevio.Common.Framework.Services.IFileSystem ifs;
        public bool isLicenseExpired;
        public MongoProvider mongoProvider;
        public bool supportsPaging;
        private string text;
        private System.Timers.Timer timerRealTimeData;
        public AdvTreeWpf treeView;
        public bool canEditData = true;
        public string currentGroup = string.Empty;
        public int Count = 1000;
        public int Start = 1;
        public int IndexToGo = 1;
        public string ObjectName = string.Empty;
        /// <summary>
        /// Composite format; {0:n0} prints the count with group separators and no decimals, e.g.
        /// 12345 gives Items:12,345 under en-US formatting.
        /// </summary>
        public static readonly string rowsCountStr = "Items:{0:n0}";

        public BaseTreeDataViewWpf()
        {

        }

        public virtual void PopulateData(Cymevio.Database.Objects.DataTree dataListCopy)
        {

        }
    }
}
