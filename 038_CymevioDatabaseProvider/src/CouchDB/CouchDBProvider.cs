/*
 * Provides a DatabaseProvider subclass for this document store. Every override shown (connecting,
 * index info, supported types, object kinds, commands, paged select text, adapters, command
 * builders and parameters) throws NotImplementedException. Any caller that reaches one of these
 * members through a DatabaseProvider reference gets that exception instead of a result.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider;
using System.Data.Common;
using System.Data;

namespace Cymevio.Database.Provider.CouchDB
{
    /// <summary>
    /// Callers that hold this through a DatabaseProvider reference reach these overrides by virtual
    /// dispatch, so swapping in this provider changes behaviour without changing call sites.
    /// </summary>
    public class CouchDBProvider : DatabaseProvider
    {
        public override void Connect(string connectionString)
        {
            throw new NotImplementedException();
        }

        public override DataTable GetIndexInfo(string tableName)
        {
            throw new NotImplementedException();
        }

        public override List<string> GetSupportedTypes()
        {
            throw new NotImplementedException();
        }

        public override List<DbObjectType> DatabaseObjects()
        {
            throw new NotImplementedException();
        }

        public override IDbCommand CreateCommand(string sqlCmd)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Like the other overrides, this one never builds the paged query from start and count; it
        /// throws before reading them.
        /// </summary>
        public override string GetSqlSelectCommand(string tableName, int start, int count)
        {
            throw new NotImplementedException();
        }

        public override DbDataAdapter CreateAdapter()
        {
            throw new NotImplementedException();
        }

        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            throw new NotImplementedException();
        }

        public override DbDataAdapter CreateAdapter(string sqlCmd)
        {
            throw new NotImplementedException();
        }

        public override DbParameter CreateParameter(string paraName, DbType dbType)
        {
            throw new NotImplementedException();
        }
    }
}
