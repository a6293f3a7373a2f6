/*
 * Provides an observable list of database objects, with lookups that tolerate quoted names and
 * with typed add and remove events. The string indexers strip bracket and quote characters, then
 * match on Name, Schema or QualifiedName ignoring case, and return the first hit or null. Their
 * setters replace that hit in place or append. AddItem, RemoveItem and RemoveAll raise the custom
 * events after changing the list; plain Add, Remove or indexer writes raise only the inherited
 * CollectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    public class DbObjectCollection<T> : ObservableCollection<DbObject>
    {
        public DbObjectCollection() { }

        public DbObjectCollection(IOrderedEnumerable<DbObject> items)
        {
            foreach (DbObject dbo in items)
                Add(dbo);
        }

        public DbObject this[string name]
        {
            get
            {
                //strip away brackets and quotes
                string dboName = name.Trim(new char[] { '[' });
                // Each Trim removes one character from both ends, in this order. So "[`x`]" ends
                // as "x", but "`[x]`" keeps "[x]". Quotes inside the text stay, so
                // "[dbo].[Orders]" is searched as "dbo].[Orders".
                dboName = dboName.Trim(new char[] { ']' });
                dboName = dboName.Trim(new char[] { '"' });
                dboName = dboName.Trim(new char[] { '\'' });
                dboName = dboName.Trim(new char[] { '`' });
                dboName = dboName.Trim(new char[] { '´' });

                foreach (DbObject dbo in this)
                {
                    // Reading QualifiedName here computes and caches it for any item that has no
                    // cached value yet.
                    if (dbo.Name.Equals(dboName, StringComparison.OrdinalIgnoreCase) ||
                        dbo.QualifiedName.Equals(dboName, StringComparison.OrdinalIgnoreCase))
                        return dbo;
                }
                return null;
            }
            set
            {
                //strip away brackets and quotes
                string dboName = name.Trim(new char[] { '[' });
                dboName = dboName.Trim(new char[] { ']' });
                dboName = dboName.Trim(new char[] { '"' });
                dboName = dboName.Trim(new char[] { '\'' });
                dboName = dboName.Trim(new char[] { '`' });
                dboName = dboName.Trim(new char[] { '´' });

                // A replacement keeps the index of the first match.
                DbObject dbo = this[dboName];
                if (dbo != null)
                    this[IndexOf(dbo)] = value;
                else
                    Add(value);
            }
        }

        public DbObject this[string schema, string name]
        {
            get
            {
                // The last dot-separated part is the name. When no schema is passed, the first
                // part becomes the schema, so "dbo.Orders" means schema "dbo", and "a.b.c" means
                // schema "a" and name "c".
                string[] split = name.Split(new char[] { '.' });
                string dboName = split[split.Length - 1].Trim(new char[] { '[' });
                dboName = dboName.Trim(new char[] { ']' });
                dboName = dboName.Trim(new char[] { '"' });
                dboName = dboName.Trim(new char[] { '\'' });
                dboName = dboName.Trim(new char[] { '`' });
                dboName = dboName.Trim(new char[] { '´' });

                if (string.IsNullOrEmpty(schema))
                {
                    schema = split.Length > 1 ? split[0] : "";
                    schema = schema.Trim(new char[] { '[' });
                    schema = schema.Trim(new char[] { ']' });
                    schema = schema.Trim(new char[] { '"' });
                    schema = schema.Trim(new char[] { '\'' });
                    schema = schema.Trim(new char[] { '`' });
                    schema = schema.Trim(new char[] { '´' });
                }

                foreach (DbObject dbo in this)
                {
                    // A one-part name with no schema matches only items whose Schema is empty,
                    // unless the bare name equals an item's QualifiedName.
                    if (((dbo.Schema.Equals(schema, StringComparison.OrdinalIgnoreCase) && dbo.Name.Equals(dboName, StringComparison.OrdinalIgnoreCase)) ||
                        dbo.QualifiedName.Equals(dboName, StringComparison.OrdinalIgnoreCase)))
                        return dbo;
                }
                return null;
            }
            set
            {
                //strip away brackets and quotes
                string[] split = name.Split(new char[] { '.' });
                string dboName = split[split.Length - 1].Trim(new char[] { '[' });
                dboName = dboName.Trim(new char[] { ']' });
                dboName = dboName.Trim(new char[] { '"' });
                dboName = dboName.Trim(new char[] { '\'' });
                dboName = dboName.Trim(new char[] { '`' });
                dboName = dboName.Trim(new char[] { '´' });

                // The schema part of name is dropped before the lookup. With schema null,
                // "dbo.Orders" is looked up as schema "" and name "Orders".
                DbObject dbo = this[schema, dboName];
                if (dbo != null)
                    this[IndexOf(dbo)] = value;
                else
                    Add(value);
            }
        }


        public event ChangedEventHandler<T> OnItemAdded;
        public event ChangedEventHandler<T> OnItemRemoved;
        public event ChangedEventHandler<T> OnRemoveAll;

        public DbObject[] ToArray()
        {
            // Returns a snapshot copy; later changes to the collection do not affect it.
            List<DbObject> dboList = this.ToList();

            return dboList.ToArray();
        }

        public void AddItem(T item)
        {
            Add(item as DbObject);
            RaiseOnItemAdded(item);
        }

        public void RemoveItem(T item)
        {
            // OnItemRemoved is raised even when the item was not in the list.
            Remove(item as DbObject);
            RaiseOnItemRemoved(item);
        }

        public void RemoveAll()
        {
            Clear();
            // OnRemoveAll is raised with null event arguments, after the list has been cleared.
            if (OnRemoveAll != null)
                OnRemoveAll(this, null);
        }

        private void RaiseOnItemAdded(T item)
        {
            if (OnItemAdded != null)
                OnItemAdded(this, new BaseCollectionEventArgs<T>(item));
        }

        public void RaiseOnItemRemoved(T item)
        {
            if (OnItemRemoved != null)
                OnItemRemoved(this, new BaseCollectionEventArgs<T>(item));
        }

        public IOrderedEnumerable<DbObject> OrderByName()
        {
            // The order is deferred: it is computed when enumerated, from the items present at
            // that time. The result can be passed to the IOrderedEnumerable constructor to build a
            // sorted copy.
            return this.OrderBy(o => o.Name);
        }
    }

    public class BaseCollectionEventArgs<T> : EventArgs
    {
        public BaseCollectionEventArgs(T item)
        {
            Item = item;
        }

        public T Item
        {
            get;
            set;
        }
    }
}
