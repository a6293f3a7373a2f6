using System;
using System.Collections.Generic;
using Cymevio.Common.Object;

namespace Cymevio.Common.BaseObjectCollection
{
    /// <summary>
    /// List of stored objects that can also be looked up by name (null when no item has it).
    /// </summary>
    [Serializable]
    public class BaseObjectCollection<T> : List<T> where T : PersistentObject
    {
        public BaseObjectCollection()
        {
        }

        public T this[string name]
        {
            get { return Find(item => item.Name == name); }
        }
    }
}
