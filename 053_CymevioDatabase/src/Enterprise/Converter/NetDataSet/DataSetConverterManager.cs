/*
 * Adapts ADO.NET tables read through a MySQL provider into plain .NET tables by handing them to
 * registered IDataSetConverter instances. ConvertDataSet runs each table of a DataSet through
 * ConvertToDataTable. ConvertToDataTable passes the table to the first converter whose CanConvert
 * accepts the provider. When no converter accepts it, columns named like reserved words get a
 * trailing underscore instead. The converter list is static and shared: each constructor resets it
 * to a single MySQLDataSetConverter, and ConvertNetDataTable fills it itself when it is empty.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Enterprise.Converter.NetDataSet
{
    public class DataSetConverterManager
    {
        public DataSetConverterManager()
        {
            // Clearing first keeps the shared static list at one converter, however many managers
            // are created.
            converterList.Clear();
            converterList.Add(new MySQLDataSetConverter());
            reservedWords.Add("region");
            reservedWords.Add("alias");
            reservedWords.Add("string");
            reservedWords.Add("DateTime");
            reservedWords.Add("variant");
        }

        /// <summary>
        /// Matched ordinally, so only exact-case names are renamed: "string" becomes "string_",
        /// while "String" stays as it is.
        /// </summary>
        readonly List<string> reservedWords = new List<string>();
        static readonly List<IDataSetConverter> converterList = new List<IDataSetConverter>();

        public DataSet ConvertDataSet(DatabaseProvider provider, DataSet fromds)
        {
            // A null or non-MySQL provider gets the input DataSet itself back, not a copy.
            if ((provider == null) || (provider.ProviderType != ProviderType.MySql))
            {
                return fromds;
            }

            DataSetEx tods = new DataSetEx(fromds.DataSetName);
            try
            {
                // BeginInit and EndInit bracket the table additions, and the finally makes EndInit
                // run even when a conversion throws.
                tods.BeginInit();

                foreach (DataTable fromdt in fromds.Tables)
                {
                    bool isConverted;
                    
                    DataTable tods1 = ConvertToDataTable(provider, fromdt, out isConverted);
                    tods.Tables.Add(tods1);
                }
            }
            finally
            {
                tods.EndInit();
            }

            return tods;
        }

        public DataTable ConvertToDataTable(DatabaseProvider provider, DataTable fromdt)
        {
            bool isConterted = false;
            return ConvertToDataTable(provider, fromdt, out isConterted);
        }

        public DataTable ConvertToDataTable(DatabaseProvider provider, DataTable fromdt, out bool isConterted)
        {
            foreach (IDataSetConverter converter in converterList)
            {
                if (converter.CanConvert(provider))
                {
                    isConterted = true;
                    return converter.ConvertDataTable(provider, fromdt);
                }
            }

            // Reached only when no converter accepted the provider; the renames change the
            // caller's table in place.
            foreach (DataColumn c in fromdt.Columns)
            {
                foreach (string w in reservedWords)
                {
                    if (c.ColumnName.Equals(w, StringComparison.Ordinal))
                    {
                        c.ColumnName = c.ColumnName + "_";
                        break;
                    }
                }
            }

            isConterted = false;
            return fromdt;
        }

        public static DataTable ConvertNetDataTable(DatabaseProvider provider, DataTable fromdt)
        {
            // Lets this static method work before any constructor has filled the list.
            if (converterList.Count == 0)
            {
                converterList.Add(new MySQLDataSetConverter());
            }

            foreach (IDataSetConverter converter in converterList)
            {
                if (converter.CanConvert(provider))
                {
                    return converter.ConvertDataTable(provider, fromdt);
                }
            }

            return fromdt;

        }
    }
}
