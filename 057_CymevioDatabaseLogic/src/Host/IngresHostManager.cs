/*
 * Ingres host information holder. InitInfo records the provider and sets Settings and ProcessList
 * to new empty tables without running any query. GetProcessList swaps in another empty table named
 * ProcessList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class IngresHostManager : HostInfoManager
    {
        DatabaseProvider provider;

        public DataTable Settings;
        public DataTable ProcessList;
        public Dictionary<string, string> HostInfo ;


        public IngresHostManager()
        {
        }

        public void InitInfo(DatabaseProvider provider)
        {
            this.provider = provider;
            // settings
            try
            {
                // Named Settings, while the ProcessList table below has no name until
                // GetProcessList replaces it.
                Settings = new DataTable("Settings");
            }
            catch (Exception ex)
            {
            }
            // process list
            try
            {
                ProcessList = new DataTable();

            }
            catch (Exception ex)
            {
            }
        }

        public void GetProcessList()
        {
            try
            {
                ProcessList = new DataTable();
                ProcessList.TableName = "ProcessList";
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Ignores the rows of data and always returns a new, empty dictionary.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            Dictionary<string, string> local = new Dictionary<string, string>();

            return local;
        }
    }
}
