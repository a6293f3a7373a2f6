/*
 * Wraps List<T> so that additions and removals made through AddItem and RemoveItem notify
 * subscribers; the plain List methods raise nothing. Both events pass an ItemAddedEventArgs that
 * carries the affected item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cymevio.Database.Core.Data.Base
{
    /// <summary>
    /// Seznam polozek core dat
    /// </summary>
    [Serializable]
    public class BaseCollection<T> : List<T>
    {
        public event ChangedEventHandler<T> ItemAdded;
        public event ChangedEventHandler<T> ItemRemoved;

        public void AddItem(T item)
        {
            this.Add(item);

            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, new ItemAddedEventArgs<T>(item));
            }
        }

        public void RemoveItem(T item)
        {
            // ItemRemoved is raised after this call whether or not the item was found in the list.
            this.Remove(item);

            if (this.ItemRemoved != null)
            {
                this.ItemRemoved(this, new ItemAddedEventArgs<T>(item));
            }
        }
    }

    public class ItemAddedEventArgs<T> : EventArgs
    {
        public T item;

        public ItemAddedEventArgs(T item)
        {
            this.item = item;
        }
    }
}
