/*
 * Carries one statement through the query engines: its text in several forms, its place in the
 * script, its command and data kinds, and, once it has run, its values, status, message and
 * timing. DataType, Visualizer and TotalInfo have no storage of their own; each reads and writes
 * dataType, Visualier or totalInfo, so either name sees the same value. firstToken is worked out
 * from Query on every read.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Query;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// One statement of a script as the query engines pass it around: its text, where it stands,
    /// what kind of command it is, and after it ran its value, status, message and timing.
    /// </summary>
    public class BaseQueryInfo
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Query { get; set; } = string.Empty;
        public string FullQuery { get; set; } = string.Empty;
        public string OriginalQuery { get; set; } = string.Empty;
        public string QueryWithComment { get; set; } = string.Empty;
        public string WhereQuery { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
        public string Connection { get; set; } = string.Empty;
        public string VariableName { get; set; } = string.Empty;
        public string QueryName { get; set; } = string.Empty;
        public int Line { get; set; }
        public string LineColumn { get; set; } = string.Empty;
        public int Number { get; set; }

        public QueryCommandType QueryType { get; set; } = QueryCommandType.NONE;
        public QueryCommandType CommandType { get; set; } = QueryCommandType.NONE;
        public QueryStatus QueryStatus { get; set; } = QueryStatus.None;
        public QueryDataType dataType { get; set; } = QueryDataType.None;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        public QueryResultType EventDataType { get; set; }
        public VisualizerType Visualier { get; set; } = VisualizerType.Default;

        public QueryDataType DataType
        {
            get => dataType;
            set => dataType = value;
        }

        public VisualizerType Visualizer
        {
            get => Visualier;
            set => Visualier = value;
        }

        public object Value { get; set; }
        public object Value2 { get; set; }
        public object Data { get; set; }

        public Cymevio.Database.Query.Engine.TotalEventArgs totalInfo { get; set; }

        public Cymevio.Database.Query.Engine.TotalEventArgs TotalInfo
        {
            get => totalInfo;
            set => totalInfo = value;
        }

        /// <summary>
        /// ExecutingTimeAsStr is set separately and is not derived from ExecutingTime here.
        /// </summary>
        public long ExecutingTime { get; set; }
        public string ExecutingTimeAsStr { get; set; } = string.Empty;

        public List<QueryAttribute> Attributes { get; set; }
        public BaseQueryInfo SubQueryInfo { get; set; }
        public DatabaseProvider DbProvider { get; set; }

        /// <summary>
        /// The first word of the statement, upper-cased ("SELECT", "INSERT", ...).
        /// </summary>
        public string firstToken
        {
            get
            {
                // A null Query reads as empty, and leading whitespace is skipped.
                var q = (Query ?? string.Empty).TrimStart();
                // The word ends at the first space, tab, line break or opening parenthesis, and
                // any other character stays in it, so SELECT; gives SELECT;.
                var end = q.IndexOfAny(new[] { ' ', '\t', '\r', '\n', '(' });
                // For example, "  select(1)" gives SELECT, "insert into t" gives INSERT, and an
                // empty query gives an empty string.
                return (end < 0 ? q : q.Substring(0, end)).ToUpperInvariant();
            }
        }

        public override string ToString()
        {
            // Returns the statement text, which is what lists and debuggers show for this object.
            return Query;
        }
    }
}
