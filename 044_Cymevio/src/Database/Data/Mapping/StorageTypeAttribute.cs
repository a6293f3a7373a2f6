/*
 * Class-level attribute pairing a Storage choice with the Serialization format used for it. Both
 * values are fixed at construction and are read-only.
 */
using System;

namespace Cymevio.Database.Data.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StorageTypeAttribute : Attribute
    {
        private readonly Storage _name;
        private readonly Serialization _ser;

        public StorageTypeAttribute(Storage storage, Serialization ser)
        {
            _name = storage;
            _ser = ser;
        }

        public Storage Storage
        {
            get { return _name; }
        }

        public Serialization Serialization
        {
            get { return _ser; }
        }
    }
}
