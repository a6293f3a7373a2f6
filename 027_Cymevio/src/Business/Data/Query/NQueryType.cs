/*
 * Query kinds; NQueryData starts at None and maps only SQL and JSON to extensions.
 */
namespace Cymevio.Business.Data.Query
{
    public enum NQueryType
    {
        SQL = 0,
        JSON,
        CSScript,
        VBScript,
        FSScript,
        JSScript,
        RubyScript,
        PythonScript,
        None
    }
}
