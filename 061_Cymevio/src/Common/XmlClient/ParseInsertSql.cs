/*
 * Splits one SQL INSERT statement into its table name, column list and value list, and can turn it
 * into a MongoDB-style insert document. The constructor does all the parsing up front. It works
 * from the end of the statement backwards: it first cuts off the VALUES part, then the
 * parenthesised column list, and what remains must begin with INSERT and gives the table name.
 * ToJson pairs columns with values by position, and uses SplitTopLevel so that commas inside
 * quotes or parentheses stay part of their value.
 */
namespace Cymevio.Common.XmlClient
{
    public class ParseInsertSql
    {
        private string insertSql;
        private readonly string fieldList = string.Empty;
        private readonly string tableName = string.Empty;
        private readonly string valueList = string.Empty;

        /// <summary>
        /// Worked example: "INSERT INTO [T] (T.a, b) VALUES (1, 'x');" gives TableName "T",
        /// FieldList "a, b" and ValueList "1, 'x'". Each missing part throws a plain Exception.
        /// </summary>
        public ParseInsertSql(string insertSql)
        {
            this.insertSql = insertSql;
            var startIndex = 0;
            // Line breaks and tabs become spaces so that " VALUES " is still found when VALUES
            // starts a new line.
            string sql = insertSql.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
            string temp = sql.Trim(' ', ';');
            //VALUES
            startIndex = temp.IndexOf(" VALUES ", System.StringComparison.OrdinalIgnoreCase);
            if (startIndex == -1)
                startIndex = temp.IndexOf(" VALUES(", System.StringComparison.OrdinalIgnoreCase);

            if (startIndex > 0)
            {
                // Both " VALUES " and " VALUES(" are 8 characters long, so in the second form the
                // opening parenthesis is already skipped here.
                var values = temp.Substring(startIndex + 8).Trim(' ');
                if (values.StartsWith("(", System.StringComparison.Ordinal))
                    values = values.Substring(1);
                if (values.EndsWith(")", System.StringComparison.Ordinal))
                    values = values.Substring(0, values.Length - 1);
                valueList = values.Trim(' ');
                temp = temp.Substring(0, startIndex);
            }
            else
            {
                throw new System.Exception("Insert Statement must contain VALUES");
            }
            //FieldList
            startIndex = temp.IndexOf("(", System.StringComparison.Ordinal);
            // The first "(" left before VALUES starts the column list. A "(" at index 0, or none
            // at all, is treated as a missing list.
            if (startIndex > 0)
            {
                fieldList = temp.Substring(startIndex + 1).Trim(' ', '(', ')');
                temp = temp.Substring(0, startIndex);
            }
            else
            {
                throw new System.Exception("Insert Statement must contain (FieldList)");
            }
            //INSERT INTO
            if (temp.StartsWith("INSERT", System.StringComparison.OrdinalIgnoreCase))
            {
                startIndex = temp.IndexOf(" INTO ", System.StringComparison.OrdinalIgnoreCase);
                if (startIndex > 0)
                    tableName = temp.Substring(startIndex + 6).Trim(' ', '[', ']');
                else
                {
                    tableName = temp.Substring(6).Trim(' ', '[', ']');
                }
            }
            else
            {
                throw new System.Exception("Insert Statement must start with INSERT");
            }
            tableName = tableName.Replace("[", "").Replace("]", "");
            // Brackets are removed and a "Table." prefix is stripped from the column names, so
            // "[T].[a]" becomes "a".
            fieldList = fieldList.Replace("[", "").Replace("]", "").Replace(tableName + ".", ""); 
        }

        public string TableName
        {
            get { return tableName; }
        }

        public string FieldList
        {
            get { return fieldList; }
        }

        public string ValueList
        {
            get { return valueList; }
        }

        public string ToJson()
        {
            return ToJson(true);
        }

        /// <summary>
        /// Output for the example above is "db.T.insert({'a':1,'b': 'x'})", or just the braces part
        /// when fullCmd is false. Values keep the leading space that SplitTopLevel leaves on them.
        /// </summary>
        public string ToJson(bool fullCmd)
        {
            var sb = new System.Text.StringBuilder();
            if (fullCmd)
                sb.Append("db." + TableName + ".insert(");
            // Columns are split on every comma, but values are split by SplitTopLevel. The two
            // arrays are then matched only by index.
            var fields = FieldList.Split(',');
            var values = SplitTopLevel(ValueList);
            sb.Append("{");
            var count = 0;
            foreach (var f in fields)
            {
                sb.Append(string.Format("'{0}':{1},", f.Trim(), values[count]));
                count++;
            }
            // This drops the comma after the last pair. Split always returns at least one field,
            // so there is always one comma to drop.
            sb = sb.Remove(sb.Length - 1, 1);
            sb.Append("}");
            if (fullCmd)
                sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Splits on commas outside quotes and parentheses, e.g. "1, 'a,b', f(2,3)" gives "1", "
        /// 'a,b'" and " f(2,3)". Empty text gives one empty string.
        /// </summary>
        private static string[] SplitTopLevel(string text)
        {
            var parts = new System.Collections.Generic.List<string>();
            var depth = 0;
            var quote = '\0';
            var start = 0;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // Inside a quote, only the same quote character ends it. A doubled '' closes the
                // quote and then reopens it, so the text stays quoted.
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (c == ',' && depth <= 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts.ToArray();
        }
    }
}
