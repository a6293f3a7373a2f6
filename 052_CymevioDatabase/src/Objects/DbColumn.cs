using System;
using System.Text;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A column of a table or view. It has no schema, so its QualifiedName is the quoted column
    /// name as it goes into a column list.
    /// </summary>
    [Serializable]
    public class DbColumn : DbObject
    {
        public DbColumn()
        {
            DbObjectType = DbObjectType.Column;
            Image = ImageLib.Column16;
        }

        public DbColumn(DbObject table) : this()
        {
            ParentData = table;
            if (table != null)
                DbProvider = table.DbProvider;
        }

        public string ColumnTypeName { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string Collation { get; set; } = string.Empty;
        public bool AllowDBNull { get; set; } = true;
        public bool NotNull { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsForeignKey { get; set; }
        public string ForeignKeyInfo { get; set; } = string.Empty;
        public bool Unique { get; set; }
        public bool AutoIncrement { get; set; }
        public int Size { get; set; }
        public int Position { get; set; }
        public string TableName => ParentData != null ? ParentData.Name : string.Empty;

        public string QuotedName => DbProvider != null ? DbProvider.QuoteObjectName(Name) : Name;

        /// <summary>
        /// The column as it stands in a CREATE TABLE: name, type, NOT NULL, DEFAULT, PRIMARY KEY.
        /// </summary>
        public override string GetCreateStatement(bool refresh = false)
        {
            var sb = new StringBuilder(QuotedName + " " + ColumnTypeName);
            if (NotNull || !AllowDBNull)
                sb.Append(" NOT NULL");
            if (!string.IsNullOrEmpty(DefaultValue))
                sb.Append(" DEFAULT " + DefaultValue);
            if (IsPrimaryKey)
                sb.Append(" PRIMARY KEY");
            return sb.ToString();
        }

        public override string GetExecuteStatement()
        {
            return "SELECT " + QuotedName + " FROM " + (ParentData != null ? ParentData.QualifiedName : string.Empty);
        }

        public override string GetDropStatement()
        {
            return "ALTER TABLE " + ParentData.QualifiedName + " DROP COLUMN " + QuotedName;
        }

        /// <summary>
        /// A column is dropped through its table (the provider's DropDbObject has only the name);
        /// an error reaches the caller.
        /// </summary>
        public override bool Drop()
        {
            DbProvider?.ExecuteNonQuery(GetDropStatement());
            return true;
        }
    }
}
