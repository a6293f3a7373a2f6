/*
 * Breaks a single SQL INSERT statement into its table name, comma-separated field list and value
 * list, then pairs fields with values by position to build either a JSON object or a
 * "db.Table.find({...})" query string. Init parses the text and fills the three string fields that
 * the properties expose. GetAsJson, and the Json property through it, read those fields, so Init
 * must run first. The static ParseSqlInsertToJson creates its own parser and runs Init itself.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Provider.Logic
{
    /// <summary> Parse SQL INSERTs into Json Docs
    /// </summary>
    public class SqlInsertParser
    {
        private string tableName = string.Empty;
        private string fieldList = string.Empty;
        private string valueList = string.Empty;
        private string insertSql;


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

        public string Json
        {
            get
            {
                return GetAsJson();
            }
        }

        /// <summary> Initialize the Parser - Phrase the SQL INSERT
        /// </summary>
        public void Init(string insertSql)
        {
            this.insertSql = insertSql;  

            // Remove all Line Feeds
            string insertSqlClean = insertSql.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ').Trim(new char[] {' ', ';'});

            // Break it up
            int pos = insertSqlClean.IndexOf(" VALUES ", StringComparison.OrdinalIgnoreCase);
            // Falls back to " VALUES(" so that a statement with no space before the opening
            // parenthesis is still found.
            if (pos == -1)
                pos = insertSqlClean.IndexOf(" VALUES(", StringComparison.OrdinalIgnoreCase);

            // A result of zero is rejected too, because a statement that begins with VALUES has no
            // table or field part.
            if (pos <= 0)
                throw new Exception("Insert Statement must contain VALUES");

            // Both search patterns are 8 characters long, so pos + 8 lands just after them. For
            // example, "INSERT INTO [T] (a,b) VALUES (1,'x');" gives "1,'x'", with the SQL quotes
            // kept.
            this.valueList = insertSqlClean.Substring(pos + 8).Trim(new char[] { ' ', '(', ')' });

            // Get the rest of the INSERT Statement
            string insertStatement = insertSqlClean.Substring(0, pos);

            // Identify the Field List
            int pos2 = insertStatement.IndexOf(" (", StringComparison.Ordinal);
            // The field list begins at the first " (", so a space is required before its
            // parenthesis.
            if (pos2 <= 0)
                throw new Exception("Insert Statement must contain (FieldList)");

            this.fieldList = insertStatement.Substring(pos2 + 2).Trim(new char[] { ' ', '(', ')' });

            // Identify the Table Name
            string insertTableOnly = insertStatement.Substring(0, pos2 );
            if (!insertTableOnly.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase))
                throw new Exception("Insert Statement must start with INSERT");

            int pos3 = insertTableOnly.IndexOf(" INTO ", StringComparison.OrdinalIgnoreCase);

            // Without " INTO ", the name starts right after the 6 letters of "INSERT".
            if (pos3 > 0)
                this.tableName = insertTableOnly.Substring(pos3 + 6).Trim(new char[] { ' ', '[', ']' });
            else
                this.tableName = insertTableOnly.Substring(6).Trim(new char[] { ' ', '[', ']' });


            this.tableName = this.tableName.Replace("[", "").Replace("]", "");

            // Strips table-qualified prefixes, so "T.a" in the field list becomes "a".
            this.fieldList = this.fieldList.Replace("[", "").Replace("]", "").Replace(this.tableName + ".", "");

        }

        public static string ParseSqlInsertToJson(string insertSql)
        {
            SqlInsertParser sip = new SqlInsertParser();
            sip.Init(insertSql);

            // Create the Json Structure
            StringBuilder jsonCmd = new StringBuilder();

            jsonCmd.Append("db." + sip.TableName + ".find(");

            string[] fieldList = sip.FieldList.Split(new char[] { ',' });

            string[] valueList = sip.ValueList.Split(new char[] { ',' });

            jsonCmd.Append("{");

            int c = 0;
            // Fields and values are matched by index. Extra values are ignored, while fewer values
            // than fields throws IndexOutOfRangeException.
            foreach (string fld in fieldList)
            {
                var value = valueList[c];
                if (c > 0)
                    jsonCmd.Append(",");
                // Values are written between quotes exactly as split, including any SQL quotes or
                // spaces.
                jsonCmd.Append(string.Format("\"{0}\":\"{1}\"", fld, value)); 
                c++;
            }

            jsonCmd.Append("}");

            jsonCmd.Append(")");

            return jsonCmd.ToString();

        }

        public string GetAsJson()
        {
            string[] fieldList = this.FieldList.Split(new char[] { ',' });

            string[] valueList = this.ValueList.Split(new char[] { ',' });

            JObject result = new JObject();

            int c = 0;
            foreach (string fld in fieldList)
            {
                string jsonVal = valueList[c];
                // JObject.Add throws ArgumentException if a field name appears twice.
                result.Add(fld, jsonVal);
                c++;
            }

            return result.ToString();

        }
    }
}
