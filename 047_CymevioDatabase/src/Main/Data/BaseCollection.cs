/*
 * Extends List so that AddItem and RemoveItem raise ItemAdded or ItemRemoved after changing the
 * list.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data
{
    public delegate void ChangedEventHandler<T>(System.Object sender, ItemAddedEventArgs<T> e);

    [Serializable()]
    public class BaseCollection<T> : System.Collections.Generic.List<T>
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
            // List.Remove deletes only the first match and returns false if there is none, yet
            // ItemRemoved is raised either way; plain Add and Remove raise no events.
            this.Remove(item);

            if (ItemRemoved != null)
                ItemRemoved(this, new ItemAddedEventArgs<T>(item));
        }
    }
}
