using System;

namespace Cymevio.Database.Query.Engine
{
    /// <summary>
    /// Type of the data.
    /// </summary>
    public enum DataType
    {
        QueryResult = 0,
        /// <summary>
        /// This selects whether QueryInfo carries queryResult or totalInfo, and only the matching
        /// field is filled.
        /// </summary>
        TotalEvent
    }

    /// <summary>
    /// Struct for query result and total event.
    /// </summary>
    public struct QueryInfo
    {
        public DataType dataType;

        public QueryResultData queryResult;

        public TotalEventArgs totalInfo;
    }
     
#if false // the same enums stand in Cymevio.Database.Query (052), which this namespace sees
    /// <summary>
    /// Specifies the process status.
    /// </summary>
    public enum QueryProcessStatus
    {
        Start = 0,
        Finished
    }

    /// <summary>
    /// Specifies the query result status.
    /// </summary>
    public enum QueryStatus
    {
        /// <summary>
        /// The numbering starts at 1, so a default QueryStatus value of 0 matches no member.
        /// </summary>
        Success = 1,
        Error,
        Warning,
        Info,
        None,
        Summary,
        Log
    }

    public enum TotalQueryStatus
    {
        Success = 1,
        Error,
        None
    }
#endif

    /// <summary>
    /// A structure to save the query result.
    /// </summary>
    public struct QueryResultData
    {
        public QueryStatus QResult;
        public VisualizerType Visualier;        
        public int Number;
        public string Description;
        /// <summary>
        /// This holds a DataTable for SELECT and snippet results and null for commands and errors.
        /// </summary>
        public object Data;
        public string Message;
        /// <summary>
        /// The time is given in milliseconds from the engine's stopwatch.
        /// </summary>
        public long ExecutingTime;
        public int Line;
    }

#if false // Cymevio.Database.Query.VisualizerType (052) is the same type
    /// <summary>
    /// Specifies the result visualizer type.
    /// </summary>
    public enum VisualizerType
    {
        TableView = 0,
        TreeView,
        Chart,
        Label,
        Text,
        Default
    }
#endif
}
