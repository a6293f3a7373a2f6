/*
 * Runs a multi-part query text against a provider and collects the results in one DataSet.
 * ExecuteQuery splits the text into QueryItems with QueryParser, opens the connection, runs each
 * part as a select into its own table, and closes the connection in a finally block.
 */
namespace Cymevio.Database.Provider.Logic
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    #endregion

    /// <summary>
    /// The query machine.
    /// </summary>
    public class QueryMachine
    {
        #region Public Methods

        /// <summary>
        /// Parse query.
        /// </summary>
        /// <param name="query">Query Text</param>
        /// <returns>List Of Items</returns>
        public List<QueryItem> ParseQuery(string query)
        {
            var qp = new QueryParser();
            return qp.ParseQuery(query);
        }

        public DataSet ExecuteQuery(DatabaseProvider provider, string queryName, string query, out object hint)
        {
            var ds = new DataSet("MainDataSet");
            ds.DataSetName = queryName;
            hint = null;

            try
            {
                // A parse failure propagates with hint still null.
                List<QueryItem> queryItems = this.ParseQuery(query); // Separate Parts

                provider.ForceOpenConnection();

                ds.BeginInit();
                ds.Locale = CultureInfo.InvariantCulture;
                ds.EnforceConstraints = false;
                foreach (QueryItem qi in queryItems)
                {
                    DataTable dt = provider.ExecuteSelect(qi.Text);

                    // Only a lone part with a blank ResultName takes the query name; with several
                    // parts each table takes its own ResultName, even a blank one.
                    if ((queryItems.Count == 1) && (qi.ResultName.Trim() == string.Empty)) // First
                    {
                        dt.TableName = queryName;
                    }
                    else
                    {
                        dt.TableName = qi.ResultName;
                    }

                    ds.Tables.Add(dt);
                }

                // hint is set only after every part succeeded; on an exception the connection is
                // still closed and the exception propagates.
                hint = queryItems;
            }
            finally
            {
                provider.ForceCloseConnection();
                ds.EndInit();
            }

            return ds;
        }

        #endregion
    }
}
