/*
 * Base for the host info managers: runs a query through the given DatabaseProvider, and if it
 * throws, returns the table that DataTableUtil.GetTableFromException builds from the exception.
 */
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using System;
using System.Data;


namespace Cymevio.Database.Logic.Host
{
    public class HostInfoManager
    {
        private DatabaseProvider provider;

        /// <summary>
        /// Same result as ExecuteCommand, to which it delegates.
        /// </summary>
        public DataTable ExecuteQuery(DatabaseProvider provider, string sqlCmd)
        {
            return ExecuteCommand(provider, sqlCmd);
        }

        public DataTable ExecuteCommand(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                return provider.ExecuteQuery(sqlCmd);
            }
            catch (Exception exp)
            {
                return DataTableUtil.GetTableFromException(exp);
            }
        }
    }
}
