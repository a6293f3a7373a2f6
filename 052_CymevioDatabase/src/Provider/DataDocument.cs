/*
 * Carries one result of a data request, as a DataTable or a DataTree, along with its source
 * object, filter, sort, query and a row window given by Start and Count.
 */
using System.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider
{
    public class DataDocument
    {
        public static DataDocument Null;

        public DataTree dataTree { get; set; }
        public DataTable dataTable { get; set; }
        public DbObject Dbo { get; set; }
        public DbTableFilter filter { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Start { get; set; } = 1;

        private int _end = -1;
        /// <summary>
        /// Computed from the window: Start 1 with Count 1000 gives 1000, and Start 101 with 50
        /// loaded rows gives 150.
        /// </summary>
        public int End
        {
            get => Start + Count -1;
            set => _end = value;
        }

        public int Count { get; set; } = 1000;
        private int currentPage;
        private int rowsPerPage = 100;
        public bool SupportsPaging = true;
        public DbTableSort sort;
        public DbTable table;
        public string Query = string.Empty;
        public bool SupportsEditing;
        public bool FixedResult { get; set; }
        /// <summary>
        /// Setting DataTree or DataTable resets Count to the loaded item or row count, so End
        /// follows the result. The lowercase properties only store the reference, and a null value
        /// passed here throws.
        /// </summary>
        public DataTree DataTree
        {
            get => dataTree;
            set
            {
                dataTree = value;
                Count = dataTree.Items.Count;
            }
        }

        public DataTable DataTable
        {
            get => dataTable;
            set
            {
                dataTable = value;
                Count = dataTable.Rows.Count;
            }
        }

        public BaseQueryInfo QueryInfo { get; set; }
    }
}
