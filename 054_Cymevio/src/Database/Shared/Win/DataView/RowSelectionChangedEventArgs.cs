using System;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// This is the event-handler class for registering the OnRowSelectionChanged event
    /// and can get the currently selected row either as a dictionary with
    /// the fieldname as the key and the fieldvalue as the value or
    /// can get the reference of the DataRow itself.    
    /// </summary>
    public class RowSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The fieldnames as the key and the fieldvalues as the values.
        /// </summary>
        public Dictionary<string, string> RowAsDictionary { get; set; }
        /// <summary>
        /// The reference of the DataRow. This property is valid only
        /// if you have used DataTable as the datasource for the DataGridView.
        /// </summary>
        public DataRow RowAsDataRow { get; set; }

        /// <summary>
        /// Not set by the selection handler, so listeners receive null here.
        /// </summary>
        public object RowAsObject { get; set; }
    }
}
