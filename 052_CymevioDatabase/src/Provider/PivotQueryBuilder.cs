/*
 * Reads pivot settings from the end of a SQL-like string before the base class parses the query.
 * PreParse removes the keywords one at a time, starting from the end. Each one takes the rest of
 * the text as its value, so the string must list Rows, Columns, Aggregate, ValueField, SetHeaders
 * and SubTotal in that order.
 */
using Cymevio.Common.XmlClient;
using System;

namespace Cymevio.Database.Provider
{
    class PivotQueryBuilder: ParseSelectSql
    {
        public bool SetHeaders { get; set; }
        public bool SubTotal { get; set; }
        public string[] Rows { get; set; }
        public string[] Columns { get; set; }
        public string AggregateAsStr { get; set; }
        public string DataColumn { get; set; }
        public Cymevio.Database.Data.Query.Aggregate AggregateMethod { get; set; }

        public override void PreParse(string sql)
        {
            // Starting at None lets the check below notice when no name matched, and "None" itself
            // is also rejected.
            AggregateMethod = Cymevio.Database.Data.Query.Aggregate.None;

            SubTotal = ParseOptionalFlag(GetDefinitionValue(ref sql, " SubTotal ",true));
            SetHeaders = ParseOptionalFlag(GetDefinitionValue(ref sql, " SetHeaders ",true));
            DataColumn = GetDefinitionValue(ref sql, " ValueField ",false);
            AggregateAsStr = (GetDefinitionValue(ref sql, " Aggregate ",false));
            // Split keeps empty entries and does not trim, so "a, ,b" gives three items.
            Columns = GetDefinitionValue(ref sql, " Columns ",false).Split(',');
            Rows = GetDefinitionValue(ref sql, " Rows ",false).Split(',');

            foreach (Cymevio.Database.Data.Query.Aggregate aggregateMethod in Enum.GetValues(typeof(Cymevio.Database.Data.Query.Aggregate)))
            {
                if (aggregateMethod.ToString().Equals(AggregateAsStr, StringComparison.OrdinalIgnoreCase))
                {
                    AggregateMethod = aggregateMethod;
                    break;
                }
            }

            if (AggregateMethod == Cymevio.Database.Data.Query.Aggregate.None)
            {
                throw new Exception("Could not find Aggregate Method:" + AggregateAsStr);
            }
        }

        private static bool ParseOptionalFlag(string value)
        {
            // A missing optional flag comes back empty and counts as false; any other text must
            // parse as a bool or this throws.
            return value.Length > 0 && bool.Parse(value);
        }

        private string GetDefinitionValue(ref string sql, string searchPattern,bool optional)
        {
            var val = "";

            var index = sql.IndexOf(searchPattern, StringComparison.OrdinalIgnoreCase);
            // A match at position 0 counts as not found.
            if (index > 0)
            {
                // For example, "SELECT x Rows a,b" with " Rows " gives the value "a,b" and
                // shortens sql to "SELECT x".
                val = sql.Substring(index + searchPattern.Length).Trim();
                sql = sql.Substring(0,index);
            }
            else if(!optional)
            {
                throw new Exception("Could not find the query pattern:" + searchPattern);
            }

            return val;
        }

        public override void PostParse(string cmd)
        {
        }
    }
}
