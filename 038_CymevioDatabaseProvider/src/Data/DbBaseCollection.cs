namespace Cymevio.Database.Provider.Data
{
    #region Using Directives

    using System.Collections.Generic;
    using Cymevio.Database.Objects;

    #endregion

    /// <summary>
    /// The B collection.
    /// </summary>
    /// <typeparam name="T">
    /// </typeparam>
    public class DbBaseCollection<T> : List<T>
    {

        #region public event ChangedEvent<T> OnItemAdded;

        /// <summary>
        /// The on item added.
        /// </summary>
        private ChangedEventHandler<T> onItemAdded_E;

        /// <summary>
        /// Occurs when on item added.
        /// </summary>
        public event ChangedEventHandler<T> OnItemAdded
        {
            // Lock-free subscribe: each pass reads the delegate, builds the combined one and swaps
            // it in only if no other thread changed the field in between. Otherwise it retries
            // with the value found.
            add
            {
                ChangedEventHandler<T> _previousHandler = this.onItemAdded_E;
                // CompareExchange returns the value actually in the field. When that equals the
                // one read, the swap happened and the loop ends.
                while (_previousHandler != (_previousHandler = System.Threading.Interlocked.CompareExchange(ref this.onItemAdded_E, _previousHandler + value, _previousHandler)))
                {
                }
            }

            remove
            {
                ChangedEventHandler<T> _previousHandler = this.onItemAdded_E;
                // Same retry loop as add. Removing a handler that was never subscribed leaves the
                // delegate unchanged.
                while (_previousHandler != (_previousHandler = System.Threading.Interlocked.CompareExchange(ref this.onItemAdded_E, _previousHandler - value, _previousHandler)))
                {
                }
            }
        }

        #endregion

        #region public event ChangedEvent<T> OnItemRemoved;

        /// <summary>
        /// The on item removed.
        /// </summary>
        private ChangedEventHandler<T> onItemRemoved_E;

        /// <summary>
        /// Occurs when on item removed.
        /// </summary>
        public event ChangedEventHandler<T> OnItemRemoved
        {
            add
            {
                ChangedEventHandler<T> _previousHandler = this.onItemRemoved_E;
                while (_previousHandler != (_previousHandler = System.Threading.Interlocked.CompareExchange(ref this.onItemRemoved_E, _previousHandler + value, _previousHandler)))
                {
                }
            }

            remove
            {
                ChangedEventHandler<T> _previousHandler = this.onItemRemoved_E;
                while (_previousHandler != (_previousHandler = System.Threading.Interlocked.CompareExchange(ref this.onItemRemoved_E, _previousHandler - value, _previousHandler)))
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// The to list.
        /// </summary>
        /// <returns>
        /// List converted
        /// </returns>
        public virtual List<T> ToList()
        {
            // Returns a snapshot, so later changes to this collection do not show in the returned
            // list.
            return new List<T>(this.ToArray());
        }

        /// <summary>
        /// The add item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void AddItem(T item)
        {
            // The item is added before the event fires, so handlers already see it in the list.
            // The inherited Add and Remove raise no events; only AddItem and RemoveItem do.
            this.Add(item);
            this.RaiseOnItemAdded(item);
        }

        /// <summary>
        /// The remove item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void RemoveItem(T item)
        {
            // The removed event fires whether or not the item was found, because Remove's result
            // is not checked.
            this.Remove(item);
            this.RaiseOnItemRemoved(item);
        }

        #region public void RaiseOnItemAdded(T item) {

        /// <summary>
        /// The raise on item added.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void RaiseOnItemAdded(T item)
        {
            if (onItemAdded_E != null)
            {
                onItemAdded_E(this, new BaseCollectionEventArgs<T>(item));
            }
        }

        #endregion

        #region public void RaiseOnItemRemoved(T item) {

        /// <summary>
        /// The raise on item removed.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void RaiseOnItemRemoved(T item)
        {
            if (onItemRemoved_E != null)
            {
                onItemRemoved_E(this, new BaseCollectionEventArgs<T>(item));
            }
        }

        #endregion

    }
}
