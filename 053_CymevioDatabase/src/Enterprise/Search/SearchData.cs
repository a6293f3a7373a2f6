/*
 * Holds the settings for one search: whether to scan every column for free text or to evaluate a
 * condition tree, the fuzzy options, the source table name and the quick-search text. SearchEngine
 * reads FullSearch, FuzzySearch, Fuzziness and Search for free-text scans, and SingleClause or
 * GroupClause otherwise, while SearchManager reads TableName to load the rows.
 */
using System;
using System.Collections.Generic;

namespace Cymevio.Database.Enterprise.Search
{
    #region SearchData

    [Serializable]
    public class SearchData
    {
        public SearchData()
        {
        }

        #region Fields

        private bool fullTextSearch = false;
        private bool fuzzySearch = false;
        /// <summary>
        /// FullSearch divides this by 10, so the default 5 becomes a similarity threshold of 0.5.
        /// </summary>
        private double fuzzyness = 5;
        private string searchName = String.Empty;
        /// <summary>
        /// Created empty so Search is not null on a new instance, but its SearchTextArray stays
        /// null until SearchText is assigned.
        /// </summary>
        private QuickSearch search = new QuickSearch();
        ConditionGroup groupConditions;
        SingleCondition singleConditions;
        private string tableName = string.Empty;
        private List<string> tables = new List<string>();
        private List<string> connections = new List<string>();

        #endregion Fields

        #region Properties

        public bool FullSearch
        {
            get { return this.fullTextSearch; }
            set { this.fullTextSearch = value; }
        }

        public bool FuzzySearch
        {
            get { return this.fuzzySearch; }
            set { this.fuzzySearch = value; }
        }

        public double Fuzziness
        {
            get { return this.fuzzyness; }
            set { this.fuzzyness = value; }
        }

        public string Name
        {
            get { return this.searchName; }
            set { this.searchName = value; }
        }

        public QuickSearch Search
        {
            get { return this.search; }
            set { this.search = value; }
        }

        public string TableName
        {
            get { return this.tableName; }
            set { this.tableName = value; }
        }

        public List<string> Tables
        {
            get { return tables; }
            set { tables = value; }
        }

        public List<string> Connections
        {
            get { return this.connections; }
            set { this.connections = value; }
        }

        public ConditionGroup GroupClause
        {
            get { return this.groupConditions; }
            set { this.groupConditions = value; }
        }

        /// <summary>
        /// When set, SearchEngine.Search tests every row with this clause and ignores GroupClause.
        /// </summary>
        public SingleCondition SingleClause
        {
            get { return this.singleConditions; }
            set { this.singleConditions = value; }
        }

        #endregion Properties
    }

    #endregion SearchData

    #region SearchClause

    /// <summary>
    /// Common base of SingleCondition and ConditionGroup; it carries no data of its own.
    /// </summary>
    [Serializable]
    public class BaseSearchClause
    {
        public BaseSearchClause()
        {
        }
    }

    #endregion SearchClause
}
