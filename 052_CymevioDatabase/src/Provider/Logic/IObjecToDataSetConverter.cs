/*
 * Declares conversion of a list of objects, labelled by an item name, into a new DataTable or into
 * a given DataSet.
 */
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Provider.Logic
{
    public interface IObjecToDataSetConverter
    {
        DataTable ConvertToDataTable(List<object> items, string itemName);
        DataSet ConvertToDataSet(DataSet resultds, List<object> items, string itemName);
    }
}
