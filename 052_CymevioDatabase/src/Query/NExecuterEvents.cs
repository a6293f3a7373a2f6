namespace Cymevio.Database.Query{
    /// <summary>
    /// Marks the start and the end of query processing.
    /// </summary>
    public enum QueryProcessStatus
    {
        Start = 0,
        Finished = 1,
        Started, Begin, Done, Ended, OperationFinished, Stop, Error
    }

    public enum QueryResultType
    {
        QueryResult = 0,
        TotalEvent = 1,
        Added, Query, RowInfo, Total, NonQuery
    }

    /// <summary>
    /// Severity or kind of a query message, numbered from 1.
    /// </summary>
    public enum QueryStatus
    {
        Success = 1,
        Error = 2,
        Warning = 3,
        Info = 4,
        None = 5,
        Summary = 6,
        Log = 7,
        OK, Successful, Completed, Finished, Failed, Cancel, Cancelled, Executing, InvalidQuery, PENDING, Scanning, StepInfo,
        ERROR = Error, WARNING = Warning, Ok = OK, Erred = Error, Message = Log, Done = Finished
    }

    /// <summary>
    /// Overall result of a batch of queries, numbered from 1.
    /// </summary>
    public enum TotalQueryStatus
    {
        Success = 1,
        Error = 2,
        None = 3,
    }
}
