namespace Cymevio.Database.Query{
    /// <summary>
    /// Marks the start and the end of query processing.
    /// </summary>
    public enum QueryProcessStatus
    {
        Start = 0,
        Finished = 1,
        // Names the engines and import managers (049/060/061) use.
        Executing = 2, Procesing = 3, Displaying = 4,
        Begin = Start, Started = Start, Done = Finished, Ended = Finished, End = Finished, OperationFinished = Finished, Stop = Finished,
    }

    public enum QueryResultType
    {
        QueryResult = 0,
        TotalEvent = 1,
        Added = 2, RowInfo = 3, Query = QueryResult, Total = TotalEvent,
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
        // Names the script engines and editors (060/061) use.
        PENDING = 8, Executing = 9, Scanning = 10, Cancel = 11, Ready = 12, CompilerError = 13,
        OK = Success, Ok = Success, Successful = Success, Completed = Success, Finished = Success, Executed = Success,
        ERROR = Error, Failed = Error, InvalidQuery = Error, WARNING = Warning, StepInfo = Info,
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
