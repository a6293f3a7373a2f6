/*
 * Holds the settings and state of one monitor item: what to query (DataQuery, QueryCommand,
 * parameter settings), how to show it (Visualize, series, axis titles, timing) and how to reach
 * the database. Connect creates and caches a DatabaseProvider from Connection. The visualizers
 * then pass that Provider and this object to DataManager.GetData and display the table it returns.
 * The DataManager is the item's own unless UseParentData is set to true, which swaps in the
 * group's shared manager. Every public property is marked Browsable(false), so none of them
 * appears in a PropertyGrid that shows this object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Base;
using Cymevio.Database.Provider;
using System.ComponentModel;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Common.Utility;

namespace Cymevio.Database.Monitoring.Data
{
    public class MonitorSubData : MonitorBaseData
    {
        private bool _Enable3D;
        /// <summary>
        /// Backing field of PercentForHeight.
        /// </summary>
        private float _PercentForTile;

        [Browsable(false)]
        public DataTable ResultTable = new DataTable();

        [Browsable(false)]
        public DataTable OriginalResultTable = new DataTable();

        /// <summary>
        /// Each item starts with its own DataManager; the DataManager setter or UseParentData can
        /// replace it.
        /// </summary>
        private DataManager dataManager = new DataManager();
        private MonitorData _MonitorGroup;
        private IMonitorItem _Item;
        /// <summary>
        /// Cached by Connect: while this is non-null, Connect returns it without reconnecting. The
        /// Provider setter can also assign or clear it.
        /// </summary>
        private DatabaseProvider provider;
        private ConnectionData _Connection;
        private Type _QueryCommandType;
        private bool _useParentData;
        private bool useOriginalResult;

        private string _AxisYTitle = string.Empty;
        private string _AxisXTitle = string.Empty;

        /// <summary>
        /// _NewTable backs UseResultTable, and _ConvertData backs AggregateResult.
        /// </summary>
        private bool _NewTable;
        private bool _ConvertData;

        /// <summary>
        /// Defaults to true, as does _AddSeriesFromColumns; the other bool fields default to false.
        /// </summary>
        private bool _DynamicSeries = true;
        private string _Function = "";
        private string _ColumnName = string.Empty;
        private string _ColumnHeaderToRemove = string.Empty;
        private string _ValueColumn = string.Empty;

        private List<Series> _Series = new List<Series>();

        /// <summary>
        /// In milliseconds: BaseVisualizer.Init copies this value into its timer's Interval, so a
        /// change made after Init does not reach that timer.
        /// </summary>
        private int _TimeInterval = 5000;
        private int _numberOfPointsInChart = 100;
        private VisualizeStyle visualize;
        /// <summary>
        /// Backs Live; BaseVisualizer's Start and Stop touch its timer only when this is true.
        /// </summary>
        private bool _LiveChart;

        private string _TableName = string.Empty;
        private string _SerieFields = string.Empty;
        /// <summary>
        /// Backing field of OmitFields.
        /// </summary>
        private string _filteredFields = string.Empty;
        private bool _AddSeriesFromColumns = true;
        private string sqlQuery = string.Empty;
        private string _QueryCommand = string.Empty;
        private string _CurrentParameterValue = string.Empty;

        private bool _UseParameter;
        private string _ParameterName = string.Empty;
        private string _ParameterQuery = string.Empty;


        public MonitorSubData()
        {

        }

        /// <summary>
        /// Use this constructor when UseParentData will be set to true. That setter then reads
        /// MonitorGroup.DataManager, so MonitorGroup must be assigned first or the setter throws a
        /// NullReferenceException.
        /// </summary>
        public MonitorSubData(MonitorData mg)
        {
            this.MonitorGroup = mg;
        }

        public enum VisualizeStyle
        {
            Chart,
            Table,
            ChartAndTable
        }

        [Browsable(false)]
        public bool Enable3D
        {
            get { return _Enable3D; }
            set { _Enable3D = value; }
        }

        [Browsable(false)]
        public float PercentForHeight
        {
            get { return _PercentForTile; }
            set { _PercentForTile = value; }
        }
        private string _RotateColumns = "";

        [Browsable(false)]
        public string RotateColumns
        {
            get { return _RotateColumns; }
            set { _RotateColumns = value; }
        }


        /// <summary>
        /// Builds ResultTable's columns from ColumnName, a comma-separated list. Entries are not
        /// trimmed and empty ones are skipped, so "a,,b" adds a and b, while "a, b" adds a column
        /// named " b". Each column is typed double, and a name already in ResultTable makes
        /// Columns.Add throw DuplicateNameException.
        /// </summary>
        private void Init()
        {
            if (this.ColumnName != string.Empty)
            {
                string[] cols = this.ColumnName.Split(',');
                foreach (string col in cols)
                {
                    if (!String.IsNullOrEmpty(col))
                        this.ResultTable.Columns.Add(col, typeof(double));
                }
            }

        }

        [Browsable(false)]
        public DataManager DataManager
        {
            get { return dataManager; }
            set { dataManager = value; }
        }

        [Browsable(false)]
        public MonitorData MonitorGroup
        {
            get { return _MonitorGroup; }
            set { _MonitorGroup = value; }
        }

        [Browsable(false)]
        public IMonitorItem Item
        {
            get { return _Item; }
            set { _Item = value; }
        }

        [Browsable(false)]
        public DatabaseProvider Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        [Browsable(false)]
        public ConnectionData Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }

        [Browsable(false)]
        public Type DataQueryType
        {
            get { return _QueryCommandType; }
            set { _QueryCommandType = value; }
        }

        [Browsable(false)]
        public Boolean UseParentData
        {
            get { return _useParentData; }
            // Setting false only clears the flag; whichever manager is in place at that point
            // stays.
            set
            {
                _useParentData = value;
                // Setting true replaces this item's DataManager with the group's. After that,
                // GetData calls through this item go to the shared manager.
                if (value)
                    dataManager = MonitorGroup.DataManager;
            }
        }

        [Browsable(false)]
        public bool UseOriginalResult
        {
            get
            {
                return useOriginalResult;
            }
            set
            {
                useOriginalResult = value;
            }
        }

        [Browsable(false)]
        public string AxisYTitle
        {
            get { return _AxisYTitle; }
            set { _AxisYTitle = value; }
        }

        [Browsable(false)]
        public string AxisXTitle
        {
            get { return _AxisXTitle; }
            set { _AxisXTitle = value; }
        }

        [Browsable(false)]
        public bool UseResultTable
        {
            get { return _NewTable; }
            set { _NewTable = value; }
        }

        [Browsable(false)]
        public bool DynamicSeries
        {
            get { return _DynamicSeries; }
            set { _DynamicSeries = value; }
        }

        [Browsable(false)]
        public bool AggregateResult
        {
            get { return _ConvertData; }
            set { _ConvertData = value; }
        }

        [Browsable(false)]
        public string Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        [Browsable(false)]
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        [Browsable(false)]
        public string ColumnHeaderToRemove
        {
            get { return _ColumnHeaderToRemove; }
            set { _ColumnHeaderToRemove = value; }
        }

        [Browsable(false)]
        public string ValueColumnName
        {
            get { return _ValueColumn; }
            set { _ValueColumn = value; }
        }

        [Browsable(false)]
        public List<Series> Series
        {
            get { return _Series; }
            set { _Series = value; }
        }

        [Browsable(false)]
        public VisualizeStyle Visualize
        {
            get { return visualize; }
            set { visualize = value; }
        }

        [Browsable(false)]
        public int TimeInterval
        {
            get { return _TimeInterval; }
            set { _TimeInterval = value; }
        }

        [Browsable(false)]
        public int NumberOfPointsInChart
        {
            get { return _numberOfPointsInChart; }
            set { _numberOfPointsInChart = value; }
        }

        [Browsable(false)]
        public bool Live
        {
            get { return _LiveChart; }
            set { _LiveChart = value; }
        }

        [Browsable(false)]
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        [Browsable(false)]
        public string SerieFields
        {
            get { return _SerieFields; }
            set { _SerieFields = value; }
        }

        [Browsable(false)]
        public string OmitFields
        {
            get { return _filteredFields; }
            set { _filteredFields = value; }
        }

        [Browsable(false)]
        public bool AddSeriesFromColumns
        {
            get { return _AddSeriesFromColumns; }
            set { _AddSeriesFromColumns = value; }
        }

        [Browsable(false)]
        public string DataQuery
        {
            get { return sqlQuery; }
            set
            {
                // DataQuery keeps the text exactly as set, while QueryCommand starts out equal to
                // it and can then be changed on its own; setting DataQuery again overwrites
                // QueryCommand.
                sqlQuery = value;
                this.QueryCommand = value;
            }
        }

        [Browsable(false)]
        public string QueryCommand
        {
            get { return _QueryCommand; }
            set { _QueryCommand = value; }
        }

        [Browsable(false)]
        public string CurrentParameterValue
        {
            get { return _CurrentParameterValue; }
            set { _CurrentParameterValue = value; }
        }

        [Browsable(false)]
        public string ParameterName
        {
            get { return _ParameterName; }
            set
            {
                _ParameterName = value;
            }
        }

        [Browsable(false)]
        public string ParameterQuery
        {
            get { return _ParameterQuery; }
            set { _ParameterQuery = value; }
        }

        [Browsable(false)]
        public bool UseParameter
        {
            get { return _UseParameter; }
            set { _UseParameter = value; }
        }



        /// <summary>
        /// The base version ignores the provider and returns a new table with no columns or rows,
        /// so callers get an empty result rather than null unless a derived class overrides it.
        /// </summary>
        public virtual DataTable GetMonitorData(DatabaseProvider provider)
        {
            return new DataTable();
        }

        /// <summary>
        /// The base version returns a new, empty, non-null list.
        /// </summary>
        public virtual List<string> GetParametersData()
        {
            return new List<string>();
        }



        public void AddColumn(DataTable table, string column, Type ttt)
        {
            // SetOrdinal(0) moves the added column to the front, shifting the others right:
            // columns [A, B] become [Info, A, B].
            table.Columns.Add("Info", ttt).SetOrdinal(0);
        }

        //Connect and set the Connected flag
        public bool Connected;

        /// <summary>
        /// Empty until a Connect attempt fails; it then holds that exception's Message.
        /// </summary>
        public string ConnectionFailedMsg = "";

        public DatabaseProvider Connect()
        {
            // An existing provider ends the call at once and leaves Connected unchanged; a
            // provider assigned through the Provider property is returned as it is.
            if (this.provider != null) return this.provider;

            try
            {
                provider = ProviderFactory.CreateProvider(this.Connection.ProviderType);
                // ConnectionData is assigned before Connect is called with the connection string.
                provider.ConnectionData = this.Connection;
                provider.Connect(this.Connection.ConnectionString);
                Connected = true;
                return provider;
            }
            catch (Exception e)
            {
                // Any exception from creating or opening the provider is caught here, including
                // one from a null Connection. The provider is then cleared, so a provider the
                // factory built before Connect failed is not cached, and the next call starts
                // again from the factory.
                ConnectionFailedMsg = e.Message;
                Connected = false;
                provider = null;
                return null;
            }
        }
    }
}
