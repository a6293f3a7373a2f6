/*
 * Text reader contract: GetSchema returns a DataSet for a file, and ReadFile runs as a Task taking
 * a callback, target DataSet, limit and culture.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading.Tasks;
using Cymevio.Database.Enterprise.Import;

namespace Cymevio.Database.Logic.Import
{
    public interface ITextDataReader
    {
        void Cancel();
        DataSet GetSchema(String xmlFile);
        Task ReadFile(IReaderSubResultCallback rescallback, DataSet ds, String xmlFile, Int32 Limit, CultureInfo cultureInfo);
    }
}
