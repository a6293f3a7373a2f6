using System;
using System.Data;


namespace Cymevio.Business.Logic.Converter
{
    /// <summary>
    /// Converts a System.Data.DataSet carrying the data of a database object 
    /// so that the result grid can show a customized output.
    /// </summary>
    public interface IDataConverter
    {
        /// <summary>
        /// May return the input set itself rather than a copy.
        /// </summary>
        DataSet ConvertDataSet(DataSet dataSet);
    }
}
