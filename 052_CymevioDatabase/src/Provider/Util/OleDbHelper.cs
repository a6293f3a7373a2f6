/*
 * Opens the Data Link dialog through the MSDASC and ADODB interop types so the user can build a
 * new OLE DB connection string or edit an existing one. The result comes back as a builder.
 */
using System.Data.OleDb;

namespace Cymevio.Database.Provider.Util
{
    public static class OleDbHelper
    {
        public static OleDbConnectionStringBuilder PromptConnection(OleDbConnectionStringBuilder builder)
        {
            try
            {
                MSDASC.DataLinks dataLinks = new MSDASC.DataLinksClass();
                ADODB.Connection conn = null;
                // A null or empty connection string opens the new-connection dialog. If that
                // dialog returns null, an empty builder is returned.
                if (string.IsNullOrEmpty(builder.ConnectionString))
                {
                    conn = (ADODB.Connection)dataLinks.PromptNew();
                    if (conn == null)
                        return new OleDbConnectionStringBuilder();
                    return new OleDbConnectionStringBuilder(conn.ConnectionString);
                }
                else
                {
                    conn = new ADODB.ConnectionClass();
                    conn.ConnectionString = builder.ConnectionString;
                    object connObject = conn;
                    // PromptEdit takes the connection by ref as an object. Only a true result
                    // replaces the builder; otherwise the caller's builder comes back unchanged.
                    if (dataLinks.PromptEdit(ref connObject) == true)
                    {
                        builder = new OleDbConnectionStringBuilder(conn.ConnectionString);
                    }
                    return builder;
                }
            }
            catch
            {
                // A null builder throws when its ConnectionString is read, and that lands here, so
                // an empty builder is returned.
                return builder ?? new OleDbConnectionStringBuilder();
            }
        }
    }
}
