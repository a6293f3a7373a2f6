using System;
using System.Data;

namespace SharpMap.Data
{
    /// <summary>
    /// A change of a feature row: the row and what was done to it.
    /// </summary>
    public class FeatureDataRowChangeEventArgs : EventArgs
    {
        public FeatureDataRowChangeEventArgs(DataRow row, DataRowAction action)
        {
            Row = row;
            Action = action;
        }

        public DataRow Row { get; }

        public DataRowAction Action { get; }
    }
}
