using System;
using System.ComponentModel;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// Base of the older object model (TableData, ViewData, ProcedureData, ...): a DbObject
    /// whose NormalizedName is the name as it goes into SQL.
    /// </summary>
    [Serializable]
    public class DbBaseData : DbObject
    {
        public DbBaseData()
        {
        }

        public DbBaseData(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
        }

        [Category("Size")]
        public string Count { get; set; } = string.Empty;

        public override string GetCreateStatement(bool refresh = false)
        {
            return Definition;
        }

        public override string GetExecuteStatement()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// An index of a table in the older object model.
    /// </summary>
    [Serializable]
    public class IndexData : DbBaseData
    {
        public IndexData()
        {
            DbObjectType = DbObjectType.Index;
        }

        public IndexData(string indexName) : this()
        {
            Name = indexName;
        }

        [Category("Common")]
        public bool Unique { get; set; }

        [Category("Common")]
        public bool PrimaryKey { get; set; }

        [Category("Common")]
        public string TableName { get; set; } = string.Empty;

        [Browsable(false)]
        public System.Collections.Generic.List<string> Columns { get; set; } = new System.Collections.Generic.List<string>();
    }
}
