/*
 * Wraps one DataRow so that its columns act as properties in two ways. DynamicObject serves
 * dynamic code, and ICustomTypeDescriptor lets GetProperties build one ColumnDescriptor per column
 * for property grids. Both ways read and write the same row. DBNull is returned as null, and null
 * is written as DBNull. The remaining descriptor members return empty or null values, and the
 * property owner is the wrapper itself, so descriptors get it back as the component and reach the
 * row through Data.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// Shows the columns of a catalogue row as properties, in a property grid (ICustomTypeDescriptor)
    /// and to dynamic code. Writes go to the row.
    /// </summary>
    [Serializable]
    public class DynamicDataRowObject : DynamicObject, ICustomTypeDescriptor
    {
        public DynamicDataRowObject(DataRow drv)
        {
            Data = drv;
        }

        public DataRow Data { get; }

        /// <summary>
        /// A column name that is not found returns false, which makes the dynamic access fail at
        /// run time. For example, obj.Name reads Data["Name"], and a DBNull there comes back as
        /// null.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;
            if (!Data.Table.Columns.Contains(binder.Name))
                return false;
            result = Data[binder.Name] == DBNull.Value ? null : Data[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (!Data.Table.Columns.Contains(binder.Name))
                return false;
            // No conversion is done here; the DataRow indexer converts the value or throws if it
            // does not fit the column's type.
            Data[binder.Name] = value ?? DBNull.Value;
            return true;
        }

        public override System.Collections.Generic.IEnumerable<string> GetDynamicMemberNames()
        {
            // Lets dynamic tooling list the columns in table order.
            return Data.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
        }

        /// <summary>
        /// The attribute filter is ignored, and every column is returned in column order.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var props = Data.Table.Columns.Cast<DataColumn>()
                .Select(c => (PropertyDescriptor)new ColumnDescriptor(c)).ToArray();
            return new PropertyDescriptorCollection(props);
        }

        public PropertyDescriptorCollection GetProperties() => GetProperties(null);
        public AttributeCollection GetAttributes() => AttributeCollection.Empty;
        public string GetClassName() => Data.Table.TableName;
        public string GetComponentName() => null;
        public TypeConverter GetConverter() => null;
        public EventDescriptor GetDefaultEvent() => null;
        public PropertyDescriptor GetDefaultProperty() => null;
        public object GetEditor(Type editorBaseType) => null;
        public EventDescriptorCollection GetEvents() => EventDescriptorCollection.Empty;
        public EventDescriptorCollection GetEvents(Attribute[] attributes) => EventDescriptorCollection.Empty;
        /// <summary>
        /// ColumnDescriptor gets this wrapper as its component and unwraps it to reach the row.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) => this;

        private class ColumnDescriptor : PropertyDescriptor
        {
            private readonly DataColumn column;

            public ColumnDescriptor(DataColumn column)
                : base(column.ColumnName, new Attribute[] { new CategoryAttribute("Properties") })
            {
                this.column = column;
            }

            /// <summary>
            /// The cast throws for any component that is not a DynamicDataRowObject.
            /// </summary>
            private static DataRow Row(object component) => ((DynamicDataRowObject)component).Data;

            public override Type ComponentType => typeof(DynamicDataRowObject);
            /// <summary>
            /// Follows the column's ReadOnly flag, so such columns are reported as not editable.
            /// </summary>
            public override bool IsReadOnly => column.ReadOnly;
            public override Type PropertyType => column.DataType;
            /// <summary>
            /// No value counts as changed from a default, and reset does nothing.
            /// </summary>
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) => false;

            public override object GetValue(object component)
            {
                var value = Row(component)[column];
                return value == DBNull.Value ? null : value;
            }

            public override void SetValue(object component, object value)
            {
                // Writes go straight into the wrapped row, with null stored as DBNull.
                Row(component)[column] = value ?? DBNull.Value;
            }
        }
    }
}
