/*
 * Parses a CREATE TABLE statement into its table name and column definitions. The constructor
 * flattens the text to one line and finds the table name after TABLE. It then splits the bracketed
 * column list at top-level commas and stores each definition's words in Fields. A statement
 * without " TABLE " makes the constructor throw.
 */
using System;
using System.Collections.Generic;

namespace Cymevio.Common.XmlClient
{
    public class ParseCreateSql
    {
        private string fieldList = string.Empty;
        private string tableName = string.Empty;
        private string whereClause = string.Empty;
        private string sortClause = string.Empty;
        /// <summary>
        /// Each entry holds the words of one column definition, name first, so "Price
        /// decimal(10,2)" becomes ["Price", "decimal(10,2)"].
        /// </summary>
        public List<string[]> Fields = new List<string[]>();

        private string selectSql;
        private bool isIdentity;
        private int pageSize;
        int skipRows = 0;

        public string FieldList
        {
            get { return fieldList; }
        }
        public string TableName
        {
            get { return tableName; }
        }
        public int PageSize
        {
            get { return pageSize; }
        }

        public ParseCreateSql(string selectSql)
        {
            this.selectSql = selectSql;

            int fromIndex = 0;
            // Tabs and line breaks become spaces so the later searches and single-space splits see
            // a one-line statement.
            string fromClause = selectSql.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
            fromClause = fromClause.Trim(new char[] { ' ', ';' });

            fromIndex = fromClause.IndexOf(" TABLE ", StringComparison.OrdinalIgnoreCase);
            // " TABLE " must follow at least one character, as in "CREATE TABLE"; otherwise the
            // else branch throws.
            if (fromIndex > 0)

            {
                // A limit of four pieces keeps the column list whole in tokens[3], so tokens[2] is
                // the word after TABLE; "CREATE TABLE [Items] (Id int)" gives "[Items]".
                string[] tokens = fromClause.Split(new char[] { ' ' }, 4);
                tableName = tokens[2];
                fromIndex = fromClause.IndexOf("(", StringComparison.OrdinalIgnoreCase);
                // Only the final ')' closing the column list is removed, so a type such as
                // "varchar(10)" at the end keeps its closing bracket.
                fromClause = fromClause.Substring(fromIndex + 1);
                if (fromClause.EndsWith(")"))
                    fromClause = fromClause.Substring(0, fromClause.Length - 1);
                // Commas inside brackets, as in "decimal(10,2)", do not split entries.
                List<string> fromTokens = new List<string>();
                int depth = 0;
                int start = 0;
                for (int i = 0; i < fromClause.Length; i++)
                {
                    char c = fromClause[i];
                    if (c == '(') depth++;
                    else if (c == ')') depth--;
                    else if (c == ',' && depth == 0)
                    {
                        fromTokens.Add(fromClause.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                // The text after the last top-level comma is the final column; with no such comma
                // the whole list is one entry.
                fromTokens.Add(fromClause.Substring(start));

                foreach (string token in fromTokens)
                {
                    string[] ftokens = token.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Fields.Add(ftokens);
                }
            }
            else
            {
                throw new XmlDbParseSqlException("Select Statement must contain FROM");
            }

            // Brackets are stripped only after parsing, so "[Items]" becomes "Items".
            tableName = tableName.Replace("[", "").Replace("]", "");
            fieldList = fieldList.Replace("[", "").Replace("]", "").Replace(tableName + ".", "");
        }
    }
}
