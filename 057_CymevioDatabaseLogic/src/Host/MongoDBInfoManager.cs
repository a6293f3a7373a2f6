/*
 * Gathers MongoDB host data: GetHostInfo adds empty Host and Version entries and stores the
 * serverStatus command result. That result is exposed read-only through Status, which stays null
 * until GetHostInfo runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class MongoDBInfoManager:HostInfoManager 
    {
        MongoProvider mongoProvider;
        DataTable status;

        public Dictionary<string ,string > HostInfo = new Dictionary<string, string>();

        public MongoDBInfoManager(DatabaseProvider provider)
        {
            // The as cast gives null for any provider that is not a MongoProvider, and GetHostInfo
            // then throws.
            mongoProvider =  provider as MongoProvider;
        }


        public void GetHostInfo()
        {
            HostInfo.Add("Host", "");
            HostInfo.Add("Version" , "");
            status = mongoProvider.ExecuteResult("serverStatus");
           
        }

        public DataTable Status
        {
            get { return status; }
           
        }
    }
}
