/*
 * Generic list that raises ItemAdded or ItemRemoved only when changed through AddItem or
 * RemoveItem; the inherited List methods such as Add and Remove raise nothing. Both events carry
 * the affected item in an ItemAddedEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data
{
    public delegate void ChangedEventHandler<T>(object sender, ItemAddedEventArgs<T> e);

    [Serializable]
    public class BaseCollection<T> : List<T>
    {
        public event ChangedEventHandler<T> ItemAdded;
        public event ChangedEventHandler<T> ItemRemoved;

        public void AddItem(T item)
        {
            this.Add(item);
            if (ItemAdded != null)
                ItemAdded(this, new ItemAddedEventArgs<T>(item));
        }

        public void RemoveItem(T item)
        {
            // List.Remove drops only the first equal item and does nothing when none matches, yet
            // ItemRemoved is still raised below.
            this.Remove(item);
            if (ItemRemoved != null)
                ItemRemoved(this, new ItemAddedEventArgs<T>(item));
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
