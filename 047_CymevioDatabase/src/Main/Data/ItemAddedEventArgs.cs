/*
 * Wraps one value of type T as EventArgs event data in a public, writable field.
 */
using System;

namespace Cymevio.Database.Main.Data
{
    public class ItemAddedEventArgs<T> : EventArgs
    {
        public T item;
        public ItemAddedEventArgs(T item)
        {
            this.item = item;
        }
    }
}
