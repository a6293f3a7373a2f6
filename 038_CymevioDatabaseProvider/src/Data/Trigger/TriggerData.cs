/*
 * Defines the trigger object of the older object model and plain list types for triggers,
 * relations and indexes. It also defines a column container that keeps columns in insertion order
 * and finds them by name without regard to case.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Provider.Data.Trigger
{
    [Serializable]
    public class TriggerData : DbBaseData
    {
        public TriggerData()
        {
            // The name constructor chains to this one, so a trigger made either way reports
            // DbObjectType.Trigger.
            DbObjectType = DbObjectType.Trigger;
        }

        public TriggerData(string name) : this()
        {
            Name = name;
        }

        public string TableName { get; set; } = string.Empty;
    }

    [Serializable]
    public class TriggerDataCollection : List<TriggerData>
    {
    }

    [Serializable]
    public class RelationDataCollection : List<RelationData>
    {
    }

    [Serializable]
    public class IndexDataCollection<T> : List<T> where T : IndexData
    {
    }

    /// <summary>
    /// The columns of a table or view in the older object model.
    /// </summary>
    [Serializable]
    public class ColumnDataContainer
    {
        public List<ColumnData> Items { get; } = new List<ColumnData>();

        /// <summary>
        /// Find returns the first match, so of two names differing only in case the one added first
        /// wins; an unknown name gives null.
        /// </summary>
        public ColumnData this[string name] => Items.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public void Add(ColumnData column)
        {
            Items.Add(column);
        }

        public void Clear()
        {
            Items.Clear();
        }
    }
}
