/*
 * Carries the outcome of one ExecuteCode call: compile errors, an execution message that stays
 * empty when nothing failed, and a result list the ExecuteCode methods here leave null.
 */
#region

using System.Collections.Generic;
using System.CodeDom.Compiler;

#endregion

namespace Cymevio.Database.Query.Engine.Linq
{
    public class ExecuteResultData
    {
        public string Message = string.Empty;
        public List<CompilerErrorData> Errors;
        public List<object> QueryResult;
    }
}
