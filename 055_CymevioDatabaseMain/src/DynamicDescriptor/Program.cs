/*
 * Turns a sequence of objects into a DataTable through TypeDescriptor and shows it with three fake
 * data records. Execute lazily wraps each IDataRecord in DataRecordDynamicWrapper, which
 * implements ICustomTypeDescriptor so TypeDescriptor reports the record's fields as read-only
 * properties. EnumToDataTable reads the property list and class name from the first item only,
 * adds one column per property and then walks the whole sequence, filling each row by property
 * index. MainTest runs the two together and writes the table as XML to the console: three rows of
 * three string columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace DynamicDescriptor
{
    using System.Xml;

    class Program
    {
        private static void MainTest() 
        {
            EnumToDataTable(Execute()).WriteXml(new XmlTextWriter(Console.Out));
        }

        public static DataTable EnumToDataTable<T>(IEnumerable<T> l_oItems)
        {
            // An empty sequence or a null first item gives an empty DataTable with no name or
            // columns; for a value-type T the null check never matches.
            T currentItem = l_oItems.FirstOrDefault();
            if (currentItem == null) return new DataTable();
            {
                // TypeDescriptor asks the wrapper through ICustomTypeDescriptor, so the table is
                // named after the record type, DummyRecord here.
                var resultTable = new DataTable(TypeDescriptor.GetClassName(currentItem));
                object[] l_Params;
                // Columns come from the first item only; every later item is read with these same
                // descriptors by position, so all items need the same field layout.
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(currentItem);
                foreach (PropertyDescriptor info in properties)
                {
                    // DataColumn does not accept Nullable<T> types, so BaseType unwraps them
                    // first: an int? property becomes an int column.
                    resultTable.Columns.Add(info.Name, BaseType(info.PropertyType));
                }
                // This enumerates the sequence a second time; for an iterator such as Execute that
                // reruns it and yields new wrappers over the same records.
                foreach (T item in l_oItems)
                {
                    // A fresh array per row, filled in column order; Rows.Add maps the values to
                    // columns by position.
                    l_Params = new object[properties.Count];
                    for (int i = 0; i < properties.Count; i++)
                    {
                        l_Params[i] = properties[i].GetValue(item);
                    }
                    resultTable.Rows.Add(l_Params);
                }
                return resultTable;
            }
        }

        public static Type BaseType(Type oType)
        {
            // Only closed Nullable<T> types are unwrapped; null and every other type, string or
            // int included, come back unchanged.
            if (oType != null && oType.IsValueType && oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(Nullable<>))
                return Nullable.GetUnderlyingType(oType);
            return oType;
        }

        /// <summary>
        /// An iterator: nothing runs until enumeration begins, and each new enumeration builds the
        /// three records again.
        /// </summary>
        public static IEnumerable<object> Execute()
        {
            var records = new IDataRecord[]
            {
                new DummyRecord(0),
                new DummyRecord(1),
                new DummyRecord(2)
            };

            foreach (var record in records)
                yield return new DataRecordDynamicWrapper(record);
        }

        /// <summary>
        /// Lets a data record pass for an object with properties: dynamic member access goes
        /// through TryGetMember, and TypeDescriptor callers see one descriptor per field.
        /// </summary>
        public class DataRecordDynamicWrapper : DynamicObject, ICustomTypeDescriptor
        {
            private readonly IDataRecord _dataRecord;
            /// <summary>
            /// Built on the first GetProperties call and reused afterwards, so the field layout is
            /// read once per wrapper.
            /// </summary>
            private PropertyDescriptorCollection _properties;

            public DataRecordDynamicWrapper(IDataRecord dataRecord)
            {
                _dataRecord = dataRecord;
            }

            AttributeCollection ICustomTypeDescriptor.GetAttributes()
            {
                return AttributeCollection.Empty;
            }

            string ICustomTypeDescriptor.GetClassName()
            {
                // Reports the wrapped record's type name, not the wrapper's; EnumToDataTable uses
                // it as the table name.
                return _dataRecord.GetType().Name;
            }

            string ICustomTypeDescriptor.GetComponentName()
            {
                return _dataRecord.GetType().Name;
            }

            TypeConverter ICustomTypeDescriptor.GetConverter()
            {
                return new TypeConverter();
            }

            EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
            {
                return null;
            }

            PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
            {
                return null;
            }

            object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
            {
                throw new NotSupportedException();
            }

            EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
            {
                return EventDescriptorCollection.Empty;
            }

            EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
            {
                return EventDescriptorCollection.Empty;
            }

            PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
            {
                return _properties ?? (_properties = GenerateProperties());
            }

            PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
            {
                // Only a null or an empty filter returns the field properties; any non-empty
                // filter gets the empty collection.
                if (attributes == null || attributes.Length == 0)
                    return ((ICustomTypeDescriptor)this).GetProperties();
                return PropertyDescriptorCollection.Empty;
            }

            object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
            {
                // GetValue below casts its component to the wrapper, so the owner is the
                // wrapper itself.
                return this;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                // The record's string indexer resolves the member name; a null value returns
                // false, so the dynamic lookup fails instead of producing null.
                result = _dataRecord[binder.Name];
                return result != null;
            }

            private PropertyDescriptorCollection GenerateProperties()
            {
                // One descriptor per field, from ordinal i and the record's name and type for that
                // field; for DummyRecord that gives Property0, Property1 and Property2, all
                // string.
                int count = _dataRecord.FieldCount;

                var properties = new PropertyDescriptor[count];
                for (int i = 0; i < count; i++)
                    properties[i] = new DataRecordProperty(i, _dataRecord.GetName(i), _dataRecord.GetFieldType(i));

                return new PropertyDescriptorCollection(properties);
            }

            /// <summary>
            /// Read-only descriptor tied to one field ordinal; values are read by position, and
            /// setting or resetting throws NotSupportedException.
            /// </summary>
            private sealed class DataRecordProperty : PropertyDescriptor
            {
                /// <summary>
                /// One shared empty attribute array for every descriptor.
                /// </summary>
                private static readonly Attribute[] NoAttributes = new Attribute[0];
                private readonly int _ordinal;
                private readonly Type _type;

                public DataRecordProperty(int ordinal, string name, Type type)
                    : base(name, NoAttributes)
                {
                    _ordinal = ordinal;
                    _type = type;
                }

                public override Type ComponentType
                {
                    get { return typeof(IDataRecord); }
                }

                public override bool IsReadOnly
                {
                    get { return true; }
                }

                public override Type PropertyType
                {
                    get { return _type; }
                }

                public override bool CanResetValue(object component)
                {
                    return false;
                }

                public override object GetValue(object component)
                {
                    // Reads by ordinal, so no name lookup happens here; a component of another
                    // type throws InvalidCastException.
                    return ((DataRecordDynamicWrapper)component)._dataRecord.GetValue(_ordinal);
                }

                public override void ResetValue(object component)
                {
                    throw new NotSupportedException();
                }

                public override void SetValue(object component, object value)
                {
                    throw new NotSupportedException();
                }

                public override bool ShouldSerializeValue(object component)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Fake record with three string fields whose values encode the record id and field index.
        /// </summary>
        internal sealed class DummyRecord : IDataRecord
        {
            private readonly int _id;

            public DummyRecord(int id)
            {
                _id = id;
            }

            public string GetName(int i)
            {
                return "Property" + i;
            }

            public string GetDataTypeName(int i)
            {
                return "String";
            }

            public Type GetFieldType(int i)
            {
                return typeof(string);
            }

            public object GetValue(int i)
            {
                // Record 1, field 2 gives Value_1_2.
                return "Value_" + _id + "_" + i;
            }

            public int GetValues(object[] values)
            {
                return 3;
            }

            public int GetOrdinal(string name)
            {
                // Reverses GetName: Property2 gives 2, a name without the Property prefix gives
                // -1, and the prefix followed by non-digits makes int.Parse throw FormatException.
                return name.StartsWith("Property") ? int.Parse(name.Remove(0, "Property".Length)) : -1;
            }

            /// <summary>
            /// The typed getters ignore the field and return a default or throw; only GetValue and
            /// GetString return field data.
            /// </summary>
            public bool GetBoolean(int i)
            {
                return false;
            }

            public byte GetByte(int i)
            {
                return 0;
            }

            public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
            {
                throw new NotSupportedException();
            }

            public char GetChar(int i)
            {
                return '\0';
            }

            public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
            {
                throw new NotSupportedException();
            }

            public Guid GetGuid(int i)
            {
                return new Guid();
            }

            public short GetInt16(int i)
            {
                return 0;
            }

            public int GetInt32(int i)
            {
                return 0;
            }

            public long GetInt64(int i)
            {
                return 0;
            }

            public float GetFloat(int i)
            {
                return 0;
            }

            public double GetDouble(int i)
            {
                return 0;
            }

            public string GetString(int i)
            {
                return (string)GetValue(i);
            }

            public decimal GetDecimal(int i)
            {
                return (decimal)0;
            }

            public DateTime GetDateTime(int i)
            {
                return new DateTime();
            }

            public IDataReader GetData(int i)
            {
                throw new NotSupportedException();
            }

            public bool IsDBNull(int i)
            {
                return false;
            }

            public int FieldCount
            {
                // Fixed at three, which sets how many descriptors GenerateProperties builds and so
                // how many columns the table gets.
                get { return 3; }
            }

            object IDataRecord.this[int i]
            {
                get { return GetValue(i); }
            }

            /// <summary>
            /// Name lookup goes through GetOrdinal; this is the indexer TryGetMember uses.
            /// </summary>
            object IDataRecord.this[string name]
            {
                get { return GetValue(GetOrdinal(name)); }
            }
        }
    }
}
