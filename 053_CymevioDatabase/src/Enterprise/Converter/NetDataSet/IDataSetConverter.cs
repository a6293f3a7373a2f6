/*
 * Declares converters that say which database providers they handle and convert a DataTable for
 * one.
 */
using Cymevio.Database.Provider;
using System;
using System.Data;

namespace Cymevio.Database.Enterprise.Converter.NetDataSet
{
    public interface IDataSetConverter
    {
        bool CanConvert(DatabaseProvider provider);
        DataTable ConvertDataTable(DatabaseProvider provider, DataTable fromdt);
    }
}
