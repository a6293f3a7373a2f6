/*
 * Builds SQL text templates for database objects in the dialect of the given provider. Procedure
 * calls and view alterations switch on the provider type. Table statements switch on the requested
 * SqlStatement and list the loaded columns, with placeholders such as ' ' and ..=' ' in place of
 * real values and conditions. The column-listing builders append "name, " for each column and then
 * remove the last comma.
 */
using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Sql
{
    public static class SqlCreatorFactory
    {
        /// <summary>
        /// Generates the valid sql statement for the procedure with given provider syntax.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="procData"></param>
        /// <returns></returns>
        public static string GetProcedureSql(DatabaseProvider provider, SqlStatement stmt, DbProcedure procData)
        {
            var fullName = procData.QualifiedName;
            // Parentheses and placeholder arguments are written literally. The parameter list is
            // read only for FireBird.
            switch (provider.ProviderType) {
                case ProviderType.MySql:
                    return "CALL " + fullName + "()";
                case ProviderType.PostgreSql:
                    return "SELECT " + fullName + "('..')";
                case ProviderType.FireBird:
                    // For FireBird, a procedure with no parameter rows is called without
                    // parentheses.
                    if (procData.Parameters.Rows.Count == 0) {
                        return "EXECUTE PROCEDURE " + fullName;
                    }
                    return "EXECUTE PROCEDURE " + fullName + "()";
                case ProviderType.Oracle:
                    return "EXECUTE " + fullName + "('...')";
                case ProviderType.SqlServer:
                    return "EXEC " + fullName;
                case ProviderType.MariaDb:
                    return "CALL " + fullName + "()";
                case ProviderType.SqLite:
                    return "EXECUTE PROCEDURE " + fullName + "()";
                // Any other provider gets the SQL Server form.
                default:
                    return "EXEC " + fullName; 
            }
        }

        /// <summary>
        /// Generates the valid sql statement for the table with given provider syntax.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public static string GetTableSql(DatabaseProvider provider, SqlStatement stmt, DbTable table)
        {
            // Runs before dispatch, so table.Columns is read only after LoadDbTable. Statement
            // types other than the four listed return an empty string.
            table.LoadDbTable(false);
            switch (stmt) {
                case SqlStatement.Select:
                    return GetSelectSql(provider, stmt, table);
                case SqlStatement.Update:
                    return GetUpdateSql(provider, stmt, table);
                case SqlStatement.Insert:
                    return GetInsertSql(provider, stmt, table);
                case SqlStatement.Delete:
                    return GetDeleteSql(provider, stmt, table);
                default:
                    return "";
            }
        }

        private static string GetSelectSql(DatabaseProvider provider, SqlStatement stmt, DbTable table)
        {

            var sql = new System.Text.StringBuilder();
            sql.Append("SELECT  ");

            foreach (var item in table.Columns) {
                sql.Append(item.Name + ", ");
            }

            // Removes the comma of the trailing ", " and keeps the space. Example: columns id and
            // name give "SELECT  id, name " followed by FROM and the qualified name. With no
            // columns it removes one of the two spaces after SELECT, and " * " is appended
            // instead.
            sql.Remove(sql.Length - 2, 1);
            if (table.Columns.Count == 0) {
                sql.Append(" * ");
            }

            sql.Append("\nFROM " + table.QualifiedName);
            return sql.ToString();
        }

        /// <summary>
        /// Generates an Insert Statement 
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static string GetInsertSql(DatabaseProvider provider, SqlStatement stmt, DbTable table)
        {
            var sql = new System.Text.StringBuilder();

            sql.Append("INSERT INTO " + table.QualifiedName + "( ");

            foreach (var item in table.Columns) {
                sql.Append(item.Name + ", ");
            }

            sql.Remove(sql.Length - 2, 1);
            sql.Append(")\nVALUES(");
            foreach (var item in table.Columns) {
                sql.Append("' ',");
            }
            // Example: columns id and name give "INSERT INTO t( id, name )" then "VALUES(' ','
            // ');", with one ' ' placeholder per column and the last comma trimmed.
            return sql.ToString().TrimEnd(' ').TrimEnd(',') + ");";
        }

        /// <summary>
        /// Generates DELETE Statement 
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static string GetDeleteSql(DatabaseProvider provider, SqlStatement stmt, DbTable table)
        {
            var sql = new System.Text.StringBuilder();
            // Only the table name is filled in; the WHERE clause is a fixed placeholder.
            sql.Append("DELETE FROM " + table.QualifiedName + " ");
            sql.Append("\nWHERE ..=' ';");
            return sql.ToString();
        }

        /// <summary>
        /// Generates UPDATE Statement 
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static string GetUpdateSql(DatabaseProvider provider, SqlStatement stmt, DbTable table)
        {
            var sql = new System.Text.StringBuilder();
            sql.Append("UPDATE " + table.QualifiedName + " \nSET ");

            foreach (var item in table.Columns) {
                sql.Append(item.Name + "=' ', ");
            }

            // Example: columns id and name yield "UPDATE t", then "SET id=' ', name=' ' ", then
            // "WHERE  ..=' ';".
            sql.Remove(sql.Length - 2, 1);
            sql.Append("\nWHERE  ..=' ';");
            return sql.ToString();
        }

        /// <summary>
        /// Generates SQL Statement for Views
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="stmt"></param>
        /// <param name="viewData"></param>
        /// <returns></returns>
        public static string GetViewSql(DatabaseProvider provider, SqlStatement stmt, DbView viewData)
        {
            // Loads the view's columns before listing them. The SELECT follows the same pattern as
            // GetSelectSql.
            viewData.LoadViewColumns();

            var sql = new System.Text.StringBuilder();
            sql.Append("SELECT   ");

            foreach (DbObject item in viewData.Columns) {
                sql.Append(item.Name + ", ");
            }

            sql.Remove(sql.Length - 2, 1);
            if (viewData.Columns.Count == 0) {
                sql.Append(" * ");
            }

            sql.Append("\nFROM " + viewData.QualifiedName);
            return sql.ToString();
        }

        public static string GetViewAlterSql(DatabaseProvider provider, DbView viewData)
        {
            // Rewrites the stored CREATE definition into an alter form. string.Replace is
            // case-sensitive and rewrites every occurrence of the uppercase word CREATE, while the
            // IndexOf guards ignore case.
            switch (provider.ProviderType){
                case ProviderType.FireBird:
                    // Example: "CREATE VIEW v AS ..." becomes "CREATE OR ALTER VIEW v AS ...". A
                    // definition already containing ALTER is returned unchanged.
                    if (viewData.Definition.IndexOf("ALTER", StringComparison.OrdinalIgnoreCase) == -1 ){
                        return viewData.Definition.Replace("CREATE", "CREATE OR ALTER");
                    }
                    return viewData.Definition;
                case ProviderType.MySql:
                    return viewData.Definition.Replace("CREATE", "ALTER");
                case ProviderType.SqlServer:
                    return viewData.Definition.Replace("CREATE", "ALTER");
                case ProviderType.Oracle:
                    if (viewData.Definition.IndexOf("REPLACE", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        return viewData.Definition.Replace("CREATE", "CREATE OR REPLACE");
                    }
                    return viewData.Definition;
                case ProviderType.Db2:
                case ProviderType.PostgreSql:
                    // These providers get a DROP VIEW for the qualified name, followed by the
                    // original definition.
                    return "DROP VIEW " + viewData.QualifiedName + ";\n\n" + viewData.Definition;
            }
            // Providers without a case, SqLite and MariaDb among them, fall back to CREATE OR
            // ALTER.
            return viewData.Definition.Replace("CREATE", "CREATE OR ALTER");
        }
    }
}
