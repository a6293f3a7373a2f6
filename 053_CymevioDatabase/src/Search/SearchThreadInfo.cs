/*
 * Carries the search definition, provider and table into the background worker as its single
 * argument.
 */
using Cymevio.Database.Provider;
using System;
using System.Data;

namespace Cymevio.Database.Search
{
    public class SearchThreadInfo
    {
        public SearchDefinition sd;
        public DatabaseProvider provider;
        public DataTable data;

        public string outputPath = string.Empty;

        public int Index;
    }
}
