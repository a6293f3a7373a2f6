/*
 * Parses a document-store shell command into collection, method and argument text, then classifies
 * it by its method name into a QueryCommandType. The nested CommandResult holds the outcome the
 * store reported, which reads as "Ok" or as its error message.
 */
using System;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A document-store command such as db.orders.find({"qty": 5}): the collection, the method and
    /// its JSON argument, and the result the store reported.
    /// </summary>
    public class JsonQueryData : BaseQueryInfo
    {
        public string CollName { get; set; } = string.Empty;
        public string Method { get; set; } = string.Empty;
        public string MainQuery { get; set; } = string.Empty;
        public string ErrorMsg { get; set; } = string.Empty;
        public string StatusMsg { get; set; } = string.Empty;
        public CommandResult CmdResult { get; set; } = new CommandResult();

        /// <summary>
        /// Splits "db.coll.method(arg)" (the "db." is optional) into CollName, Method and MainQuery;
        /// text that has no such form is kept whole as MainQuery.
        /// </summary>
        public void Init(string dataQuery, string description, int line, int column)
        {
            Query = dataQuery ?? string.Empty;
            FullQuery = Query;
            Description = description;
            Line = line;
            LineColumn = line + ":" + column;

            // All trailing semicolons go; the "db." prefix is removed only in lower case, because
            // this check is case-sensitive.
            var q = Query.Trim().TrimEnd(';').Trim();
            if (q.StartsWith("db.", StringComparison.Ordinal))
                q = q.Substring(3);
            int open = q.IndexOf('(');
            // The dot searched for is the last one before the first "(", so dots in the argument
            // don't count and a dotted collection keeps its dots: "a.b.find({})" gives CollName
            // "a.b" and Method "find".
            int dot = open > 0 ? q.LastIndexOf('.', open) : -1;
            // For "db.orders.find({\"qty\": 5})", q is "orders.find({\"qty\": 5})", open is 11 and
            // dot is 6. That gives "orders", "find" and the text between the outer parentheses.
            if (open > 0 && dot > 0 && q.EndsWith(")", StringComparison.Ordinal))
            {
                CollName = q.Substring(0, dot);
                Method = q.Substring(dot + 1, open - dot - 1).Trim();
                MainQuery = q.Substring(open + 1, q.Length - open - 2).Trim();
            }
            else
            {
                // Method is left unchanged here, so on a new object it is empty and the switch
                // below picks SELECT.
                MainQuery = q;
            }

            // Case is ignored, so "insertOne" is INSERT; any method not listed, such as find or
            // count, is treated as SELECT.
            switch (Method.ToLowerInvariant())
            {
                case "insert":
                case "insertone":
                case "insertmany":
                    QueryType = QueryCommandType.INSERT;
                    break;
                case "update":
                case "updateone":
                case "updatemany":
                    QueryType = QueryCommandType.UPDATE;
                    break;
                case "remove":
                case "deleteone":
                case "deletemany":
                    QueryType = QueryCommandType.DELETE;
                    break;
                case "drop":
                    QueryType = QueryCommandType.DROP;
                    break;
                case "distinct":
                    QueryType = QueryCommandType.DISTINCT;
                    break;
                case "aggregate":
                    QueryType = QueryCommandType.AGGREGATE;
                    break;
                case "save":
                    QueryType = QueryCommandType.SAVE;
                    break;
                default:
                    QueryType = QueryCommandType.SELECT;
                    break;
            }
        }

        public class CommandResult
        {
            /// <summary>
            /// Starts as success with no message, so a result that is never filled in reads as
            /// "Ok".
            /// </summary>
            public bool Ok { get; set; } = true;
            public string ErrorMessage { get; set; } = string.Empty;

            public override string ToString()
            {
                return Ok ? "Ok" : ErrorMessage;
            }
        }
    }
}
