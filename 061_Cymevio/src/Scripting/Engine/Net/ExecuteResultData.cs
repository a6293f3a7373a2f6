/*
 * Groups results in public fields: CompilerErrorData items, result objects, named values, one or
 * many DataSets, and a message that starts empty; every field but Message starts null.
 */
using System.Data;
using System.Collections.Generic;



namespace Cymevio.Scripting.Engine.Net
{
    public class ExecuteResultData
    {
        public List<CompilerErrorData> Errors;

        public List<object> QueryResult;

        public Dictionary<string, object> ResultDic;

        public string Message = string.Empty;

        public DataSet ResultDataSet;

        public List<DataSet> Results;

    }
}
