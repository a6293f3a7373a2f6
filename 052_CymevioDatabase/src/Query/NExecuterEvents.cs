/*
 * Status and result-type enums for query execution, where many names are aliases that share one
 * value. QueryStatus.Done, Finished, OK and Success all equal 1, and Cancelled equals Cancel at 8.
 * Comparisons cannot tell aliases apart, and converting such a value to text may yield any of its
 * names.
 */
namespace Cymevio.Database.Query{
    public enum QueryProcessStatus
    {
        Start = 0,
        Finished = 1,
        Started = Start, Begin = Start, Done = Finished, Ended = Finished, OperationFinished = Finished, Stop = Finished, Error = 2
    }

    public enum QueryResultType
    {
        QueryResult = 0,
        TotalEvent = 1,
        Added = QueryResult, Query = QueryResult, RowInfo = QueryResult, Total = TotalEvent, NonQuery = QueryResult
    }

    public enum QueryStatus
    {
        Success = 1,
        Error = 2,
        Warning = 3,
        Info = 4,
        None = 5,
        Summary = 6,
        Log = 7,
        OK = Success, Successful = Success, Completed = Success, Finished = Success, Failed = Error, Cancel = 8, Cancelled = Cancel, Executing = 9,
        InvalidQuery = Error, PENDING = Executing, Scanning = Info, StepInfo = Log,
        ERROR = Error, WARNING = Warning, Ok = OK, Erred = Error, Message = Log, Done = Finished
    }

    public enum TotalQueryStatus
    {
        Success = 1,
        Error = 2,
        None = 3,
    }
}
