/*
 * Splits a single-line INSERT statement into table name, field list and value list when the object
 * is constructed. ToJson then pairs fields with values by position to build a JSON-like object for
 * a document-store insert. The constructor throws if VALUES, the parenthesised field list or the
 * INSERT keyword is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Cymevio.Scripting.Engine.Sql
{

    public class ParseInsertSql
    {
        private string insertSql;

        public ParseInsertSql(string insertSql)
        {
            this.insertSql = insertSql;
            int idx = 0;
            // Line breaks and tabs become spaces, and outer spaces and semicolons are dropped, so
            // the keyword searches below see one line.
            string tmp = insertSql.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ').Trim(new char[] { ' ', ';' });
            idx = tmp.IndexOf(" VALUES ", StringComparison.OrdinalIgnoreCase);
            if (idx == -1)
                idx = tmp.IndexOf(" VALUES(", StringComparison.OrdinalIgnoreCase);
            if (idx > 0)
            {
                // Both " VALUES " and " VALUES(" are 8 characters, so idx + 8 lands just past the
                // keyword in either case. For "INSERT INTO [dbo].[T] (a, b) VALUES (1, 'x,y');"
                // the value list becomes "1, 'x,y'".
                this.valueList = tmp.Substring(idx + 8).Trim(new char[] { ' ', '(', ')' });
                tmp = tmp.Substring(0, idx);
            }
            else
            {
                throw new Exception("Insert Statement must contain VALUES");
            }
            // The first "(" left of VALUES opens the field list, so "(a, b)" yields "a, b" and
            // leaves "INSERT INTO [dbo].[T] " in tmp.
            idx = tmp.IndexOf("(", StringComparison.Ordinal);
            if (idx > 0)
            {
                this.fieldList = tmp.Substring(idx + 1).Trim(new char[] { ' ', '(', ')' });
                tmp = tmp.Substring(0, idx);
            }
            else
            {
                throw new Exception("Insert Statement must contain (FieldList)");
            }
            // Without " INTO ", the name is taken from the text right after the six letters of
            // INSERT.
            if (tmp.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase))
            {
                idx = tmp.IndexOf(" INTO ", StringComparison.OrdinalIgnoreCase);
                if (idx > 0)
                    this.tableName = tmp.Substring(idx + 6).Trim(new char[] { ' ', '[', ']' });
                else
                    this.tableName = tmp.Substring(6).Trim(new char[] { ' ', '[', ']' });
            }
            else
            {
                throw new Exception("Insert Statement must start with INSERT");
            }

            // Inner brackets are removed too, so "[dbo].[T]" becomes "dbo.T", and field prefixes
            // such as "dbo.T.a" are cut down to "a".
            this.tableName = this.tableName.Replace("[", "").Replace("]", "");
            this.fieldList = this.fieldList.Replace("[", "").Replace("]", "").Replace(this.tableName + ".", "");

        }

        private readonly string fieldList = string.Empty;
        private readonly string tableName = string.Empty;
        private readonly string valueList = string.Empty;

        public string TableName { get { return this.tableName; } }
        public string FieldList { get { return this.fieldList; } }
        public string ValueList { get { return this.valueList; } }

        public string ToJson()
        {
            return this.ToJson(true);
        }

        /// <summary>
        /// With the example above, this gives {'a':1,'b': 'x,y'}. Field names are trimmed, but
        /// values are appended exactly as split, leading spaces included. With fullCmd the object
        /// is wrapped as db.dbo.T.insert(...).
        /// </summary>
        public string ToJson(bool fullCmd)
        {

            StringBuilder strBuilder = new StringBuilder();
            if (fullCmd)
                strBuilder.Append("db." + this.TableName + ".insert(");

            string[] fields = this.FieldList.Split(',');
            string[] values = SplitValues(this.ValueList);
            strBuilder.Append("{");

            int i = 0;
            foreach (string s in fields)
            {
                strBuilder.Append("'").Append(s.Trim()).Append("':").Append(values[i]).Append(",");
                i++;
            }

            // Drops the comma left after the last pair.
            strBuilder = strBuilder.Remove(strBuilder.Length - 1, 1);

            strBuilder.Append("}");

            if (fullCmd)
                strBuilder.Append(")");
            return strBuilder.ToString();
        }

        /// <summary>
        /// Splits on commas that are not inside single quotes, so "1, 'x,y'" gives "1" and "
        /// 'x,y'". An empty list still yields one empty part.
        /// </summary>
        private static string[] SplitValues(string list)
        {
            List<string> parts = new List<string>();
            bool inQuote = false;
            int start = 0;
            for (int j = 0; j < list.Length; j++)
            {
                // Each apostrophe flips the state, so a doubled '' inside a string flips twice and
                // leaves the state unchanged.
                if (list[j] == '\'')
                    inQuote = !inQuote;
                else if (list[j] == ',' && !inQuote)
                {
                    parts.Add(list.Substring(start, j - start));
                    start = j + 1;
                }
            }
            parts.Add(list.Substring(start));
            return parts.ToArray();
        }
    }
}
