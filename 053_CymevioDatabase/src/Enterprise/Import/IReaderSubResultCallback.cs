/*
 * Receives partial import results, either as a DataSet or as a table name with its item strings.
 */
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Enterprise.Import
{
    public interface IReaderSubResultCallback
    {
        void DataSetSubResult(DataSet result);
        void JsonSubResult(string tableName, List<string> items);
    }
}
