using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Logic;
using MongoDB.Bson;

namespace Cymevio.Database.Objects.Logic
{
    /// <summary>
    /// The converter that turns the items of a data tree into tables: BSON documents through
    /// their fields, other objects through their properties.
    /// </summary>
    public static class ObjecToDataSetConverterFactory
    {
        public static IObjecToDataSetConverter CreateConverter(DatabaseProvider provider, Type itemType)
        {
            if (itemType != null && typeof(BsonValue).IsAssignableFrom(itemType))
                return new BsonDocumentToDataSetConverter();
            if (itemType != null && typeof(IDictionary<string, object>).IsAssignableFrom(itemType))
                return new DictionaryToDataSetConverter();
            return new ObjectShredder();
        }
    }

    /// <summary>
    /// Items that are rows given as column-to-value dictionaries.
    /// </summary>
    public class DictionaryToDataSetConverter : IObjecToDataSetConverter
    {
        public DataTable ConvertToDataTable(List<object> items, string itemName)
        {
            var table = new DataTableEx(itemName);
            foreach (IDictionary<string, object> item in items)
            {
                foreach (var pair in item)
                    if (!table.Columns.Contains(pair.Key))
                        table.Columns.Add(pair.Key, pair.Value != null ? pair.Value.GetType() : typeof(object));
                var row = table.NewRow();
                foreach (var pair in item)
                    row[pair.Key] = pair.Value ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        public DataSet ConvertToDataSet(DataSet resultds, List<object> items, string itemName)
        {
            var ds = resultds ?? new DataSet();
            ds.Tables.Add(ConvertToDataTable(items, itemName));
            return ds;
        }
    }

    /// <summary>
    /// What a provider is to the code that only sees the objects.
    /// </summary>
    public interface IDatabaseProvider
    {
    }
}
