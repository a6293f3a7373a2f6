/*
 * Adapts the OLE DB provider to file-based sources such as spreadsheets and text files. The
 * constructor switches off every editing, schema-change, index, trigger and explain-plan feature,
 * so callers that check these flags offer read-only browsing. Object listing is limited to tables.
 */
using System.IO;
using System.Data.OleDb;
using Cymevio.Database.Provider.OleDb;
using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Provider.ISAM
{
    public class FileProvider:OleDbProvider
    {
        public FileProvider() : base()
        {
            ProviderType = ProviderType.File;

            #region features

            FilterTables = false;
            SupportsCopyTable = false;
            // This is a field assignment rather than a property setter, unlike the neighbouring
            // flags.
            supportsConcurrent = false;
            SupportDataEdit = false;
            SupportDropTable = false;
            SupportEditTable = false;
            SupportNewTable = false;
            SupportIndexes = false;
            SupportTriggers = false;
            SupportExplainPlan = false;

            SupportsColumnAdd = false;
            SupportsColumnAlter = false;
            SupportsColumnDrop = false;

            #endregion
        } 

        /// <summary>
        /// Wraps identifiers in square brackets, so names with spaces or symbols, such as
        /// "Sheet1$", parse as one identifier in Jet SQL.
        /// </summary>
        internal override string UseSpecialCharacter(string name)
        {
            return "[" + name + "]";
        }

        /// <summary>
        /// A file holds a single database, so the list is filled by initialising that one database.
        /// </summary>
        public override void LoadDatabaseList()
        {
            InitDatabase();
        }

        public override List<DbObjectType> DatabaseObjects()
        {
            return new List<DbObjectType>() { DbObjectType.Table };
        }

    }
}
