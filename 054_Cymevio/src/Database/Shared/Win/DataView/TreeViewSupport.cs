using System.Collections.Generic;
using System.ComponentModel;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Fills a tree control with a data tree (documents, objects), one level at a time.
    /// </summary>
    public interface IDataViewHelper
    {
        // Number of items the last Visualize call put into the tree.
        int Count { get; }

        void Visualize(Component ctrl, object obj, int start, bool visChilds);

        // Expands one node: its children are added below the parent node.
        void Visualize(Component ctrl, Component parent, object obj, bool visChilds);
    }

    /// <summary>
    /// The fields a tree data view still shows after filtering.
    /// </summary>
    public class TreeFilterSettings
    {
        public List<string> FilteredFields { get; set; } = new List<string>();
    }

    /// <summary>
    /// A tree view whose shown fields the filter form can change.
    /// </summary>
    public interface ITreeDataView
    {
        void FilterDataView(TreeFilterSettings filterSet);
    }

    public static class DataViewHelperFactory
    {
        /// <summary>
        /// MongoDB documents get the document helper, any other object data the object helper.
        /// </summary>
        public static IDataViewHelper CreateObjectVisualizer(DatabaseProvider dbProvider, object data)
        {
            if (dbProvider is MongoProvider)
                return new MongoDataViewHelper();
            return new ObjectDataTableViewHelper();
        }
    }
}
