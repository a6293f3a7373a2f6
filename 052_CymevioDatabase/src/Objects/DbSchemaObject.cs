/*
 * Adds a catalog name to the container and makes the create statement the provider-loaded
 * Definition. GetAlterStatement therefore turns that definition's leading CREATE into ALTER.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class DbSchemaObject : DbObjectContainer
    {
        private string catalog = string.Empty;
        public DbSchemaObject()
        {
        }

        public DbSchemaObject(DatabaseProvider provider)
        {
            DbProvider = provider;
        }

        public DbSchemaObject(DataRow row) : base(row)
        {
            // The base constructor has already wrapped the row; this replaces Properties with a
            // second wrapper of the same row.
            Properties = new DynamicDataRowObject(row);
        }

        public DbSchemaObject(string name, DatabaseProvider provider)
            : base(name, provider)
        {
            DbProvider = provider;
            Name = name;
        }

        public DbSchemaObject(string schema, string name, DatabaseProvider provider)
            : base(schema, name, provider)
        {
            // Repeats what the base constructor assigned; the base has also cached the qualified
            // and display names from the provider.
            DbProvider = provider;
            Name = name;
            Schema = schema;

            // This is the only constructor that sets an image.
            Image = ImageLib.DbObject16;
        }

        [Category("Common")]
        [XmlIgnore]
        public string Catalog {
            get
            {
                return catalog;
            }
            set
            {
                catalog = value;
            }
        }
        public override string GetCreateStatement(bool refresh = false)
        {
            return Definition;
        }

        public override string GetExecuteStatement()
        {
            throw new System.NotImplementedException();
        }
    }
}
