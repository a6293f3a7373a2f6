/*
 * Connects to SQL Server Analysis Services through ADOMD.NET and exposes it as a DatabaseProvider.
 * InternConnect stores the connection string and the AdomdConnection, and test-opens it. Each MDX
 * query reopens that stored connection, runs the query as a CellSet and closes the connection
 * again. ConvertCellSetToDataSet then flattens the CellSet into a one-table DataSet. Queries
 * therefore need InternConnect to have run first, and Disconnect releases the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using Cymevio.Database.Data;
using Cymevio.Database.Objects;

using Microsoft.AnalysisServices.AdomdClient;

namespace Cymevio.Database.Provider.SQLServer
{
    /// <summary>
    /// SQL Server Analysis Service
    /// </summary>
    public class SSASProvider : DatabaseProvider
    {
        /// <summary>
        /// The one connection shared by every query. InternConnect sets it, ExecuteQueryAsDS opens
        /// and closes it per query, and Disconnect disposes it and clears it.
        /// </summary>
        private AdomdConnection adomdConnection;

        /// <summary>
        /// Initialize the new database connection.
        /// </summary>
        public SSASProvider()
            : base()
        {
            ProviderType = ProviderType.SQLServerSSAS;
            SupportPaging = true;
            SupportsCopyTable = true;
            SupportsBackup = true;
            SupportsCopyBackup = false;
            SupportsDatabaseCreateFromSQL = true;
            SupportsDatabaseDelete = true;
            SupportAutoIncrement = true;
            SupportDefaultValue = true;
            SupportsLINQ = true;
        }

        internal override void InternConnect(string connectionString)
        {
            this.ConnectionString = connectionString;
            adomdConnection = new AdomdConnection(connectionString);
            this.IDbConnection = adomdConnection;
            try
            {
                // Opening at once checks the connection string when connecting. The finally block
                // hands the connection to CloseConnection2 whether or not Open succeeds, and later
                // queries open it again themselves.
                adomdConnection.Open();
            }
            finally
            {
                CloseConnection2(adomdConnection);
            }
        }

        /// <summary>
        /// Disconnect database connection
        /// </summary>
        public override void Disconnect()
        {
            // The null check lets Disconnect be called more than once or before connecting. Only
            // the base class cleanup runs in those cases.
            if (adomdConnection != null)
            {
                CloseConnection2(adomdConnection);
                adomdConnection.Dispose();
                adomdConnection = null;
            }
            base.Disconnect();
        }

        public override DataSet ExecuteQueryAsDS(string tableName, string mdxQuery)
        {
            using (AdomdCommand cmd = new AdomdCommand())
            {
                cmd.Connection = adomdConnection;
                cmd.CommandText = mdxQuery;
                // The connection is opened only for this command, and the finally block closes it
                // even when ExecuteCellSet throws. The CellSet is converted only after the
                // connection is closed.
                adomdConnection.Open();
                CellSet cset;
                try
                {
                    cset = cmd.ExecuteCellSet();
                }
                finally
                {
                    adomdConnection.Close();
                }

                return ConvertCellSetToDataSet(cset);
            }
        }

        public override DataTable ExecuteQuery(DataTable reftable, string TableName, string queryCmd, DbParameter[] parameters)
        {
            // The query text is run as MDX through ExecuteQueryAsDS, and the first table of the
            // flattened result is returned. The reference table and parameters play no part in the
            // result.
            return ExecuteQueryAsDS("", queryCmd).Tables[0];
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string>();
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // Four fixed categories are returned. Cubes are reported as tables, and Dimensions,
            // Structures and Roles as views.
            return new List<DbObjectCategory>()
            {
                new DbObjectCategory("Cubes", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Dimensions", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Structures", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Roles", DbObjectType.View, ImageLib.View16)
            };
        }


        public override List<DbObjectType> GetDbObjectTypes()
        {
            return new List<DbObjectType>();

        }

        #region Query methods
        public override IDbCommand CreateCommand(string sqlCmd)
        {
            new AdomdCommand(sqlCmd);
            return null;
        }

        /// <summary>
        /// Select records from the database and the range indicated
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="tableName">Database table name</param>
        /// <param name="start">Filter start index</param>
        /// <param name="count">Filter end index</param>
        /// <returns>Sql select command string</returns>
        public override string GetSqlSelectCommand(string schema, string tableName, int start, int count)
        {
            return "select * from " + tableName;
        }
        #endregion
        #region Adapter -> Parameter
        /// <summary>
        /// Create Parameter object 
        /// </summary>
        /// <param name="paraName">Parameter name</param>
        /// <param name="dbType">Parameter type of database</param>
        /// <param name="size">Parameter size</param>
        /// <returns>Parameter object</returns>
        public override DbParameter CreateParameter(string paraName, string dbType, int size)
        {
            new AdomdParameter();
            return null;
        }

        /// <summary>
        /// Create Parameter object 
        /// </summary>
        /// <param name="paraName">Parameter name</param>
        /// <param name="value">Parameter value</param>
        /// <returns>Parameter object</returns>
        public override DbParameter CreateParameter(string paraName, object value)
        {
            // Builds a provider-neutral DbParameterEx holding just the name and value. No
            // ADOMD-specific parameter type is involved.
            return new DbParameterEx()
            {
                Name = paraName,
                Value = value
            };
        }
        #endregion

        #region Adapter -> DataAdapter

        /// <summary>
        /// Create Adapter object
        /// </summary>
        /// <returns>Adapter object</returns>
        public override DbDataAdapter CreateAdapter()
        {
            return new AdomdDataAdapter();
        }
        /// <summary>
        /// Create Adapter object
        /// </summary>
        /// <param name="sqlCmd">SQL command</param>
        /// <returns>Adapter object</returns>
        public override DbDataAdapter CreateAdapter(string sqlCmd)
        {
            // The select command gets only its text here. No connection is assigned, so the caller
            // must attach one before filling.
            return new AdomdDataAdapter
            {
                SelectCommand = new AdomdCommand(sqlCmd)
            };
        }

        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Flattens the CellSet so that axis 1 gives the rows and axis 0 gives the measure columns.
        /// Example: row positions with two members each and three column positions give five
        /// columns. The first two are named by the row members' level names, and each row holds two
        /// member captions followed by cells [0,j] through [2,j].
        /// </summary>
        private DataSetEx ConvertCellSetToDataSet(CellSet csResult)
        {
            if (csResult == null)
                return null;

            DataSetEx dstResult = new DataSetEx("CellSet");
            DataTableEx dttResult = new DataTableEx();

            DataColumn dtcResult = null;
            DataRow dtrResult = null;
            String strColumns;

            int i, j, k, posX;
            // Axes[1] is read directly, so the cell set must have a row axis. If it has no
            // positions, no leading columns and no rows are created.
            if (csResult.Axes[1].Positions.Count > 0)
            {
                Position pstAxis0 = csResult.Axes[1].Positions[0];
                k = 1;
                foreach (Member mbrCurrent in pstAxis0.Members)
                {
                    dtcResult = new DataColumn();
                    dtcResult.ColumnName = mbrCurrent.LevelName;
                    dttResult.Columns.Add(dtcResult);
                    k = k + 1;
                }
            }

            strColumns = null;
            // Each column position becomes one column named by its members' captions, each
            // followed by a space. Two positions with identical captions would produce duplicate
            // column names, which DataTable rejects with an exception.
            foreach (Position pstAxis1 in csResult.Axes[0].Positions)
            {
                dtcResult = new DataColumn();
                strColumns = "";
                foreach (Member mbrCurrent in pstAxis1.Members)
                {
                    strColumns += mbrCurrent.Caption + " ";
                }
                dtcResult.ColumnName = strColumns;
                dttResult.Columns.Add(dtcResult);
            }

            j = 0;
            i = 0;
            posX = 0;
            foreach (Position posRow in csResult.Axes[1].Positions)
            {
                dtrResult = dttResult.NewRow();
                i = 0;

                // Row member captions fill the leading columns in order. The index i then
                // continues into the cell columns.
                foreach (Member mbrCurrent in posRow.Members)
                {
                    dtrResult[i] = mbrCurrent.Caption;
                    i += 1;
                }
                posX = 0;
                while (posX < csResult.Axes[0].Positions.Count)
                {
                    // Cell values are indexed as [column position, row position], with j counting
                    // rows. FormattedValue stores the display string rather than the raw value.
                    dtrResult[i] = csResult[posX, j].FormattedValue;
                    posX += 1;
                    i += 1;
                }
                dttResult.Rows.Add(dtrResult);
                j += 1;
            }
            dstResult.Tables.Add(dttResult);
            return dstResult;
        }
    }
}
