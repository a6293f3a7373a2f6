using Cymevio.Database.Provider;
using System;
using System.Data;


namespace Cymevio.Business.Logic.Converter
{
    /// <summary>
    /// Default converter; returns the data set unchanged.
    /// </summary>
    public class DefaultDataConverter : IDataConverter
    {
        /// <summary>
        /// Virtual so derived converters can change the data set.
        /// </summary>
        public virtual DataSet ConvertDataSet(DataSet dataSet)
        {
            //no need to convert anything...
            return dataSet;
        }
    }

    /// <summary>
    /// Converter used for MySQL providers; returns the data set unchanged.
    /// </summary>
    public class MySQLDataConverter : IDataConverter
    {
        /// <summary>
        /// Kept separate so MySQL-specific conversion has its own place.
        /// </summary>
        public DataSet ConvertDataSet(DataSet dataSet)
        {
            return dataSet;
        }
    }
}
