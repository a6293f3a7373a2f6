/*
 * Writes the current database's schema DataSet to filePath as an XML schema after
 * LoadRelationsToSchema has run. The connection is forced open only while loading, and any
 * exception is shown in a message box, not rethrown.
 */
namespace Cymevio.Database.Logic.Export.Schema
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Cymevio.Database.Provider;

    public class SchemaExportManager
    {

        public void ExportSchema(DatabaseProvider provider, string dbName, string filePath)
        {
            try
            {
                provider.ForceOpenConnection();
                DataSet ds = provider.CurrentDatabase.DbSchema;
                provider.LoadRelationsToSchema();
                provider.ForceCloseConnection();

                ds.WriteXmlSchema(filePath);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }
    }
}
