/*
 * Models a database table (name, provider, columns, relations, triggers, indexes, size and
 * comment) and renders it as a CREATE TABLE statement through ToString. ToString walks the columns
 * in order and turns each into one line whose clause order and auto-increment wording depend on
 * Provider.ProviderType. It then appends one FOREIGN KEY line per relation and wraps everything in
 * the table template. GetAutoIncrement supplies the engine's auto-increment keyword, and an
 * implicit conversion builds this model from an object-model DbTable.
 */
namespace Cymevio.Database.Provider.Data.Database
{
    #region Using Directives

    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    using Cymevio.Database.Provider.Data.Trigger;
    using Cymevio.Database.Provider.SQLite.Data;

    using System.ComponentModel;

    #endregion

    /// <summary>
    /// Table Data - Define in truct schema a Database Table.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DatabaseProvider))]
    [XmlInclude(typeof(SQLiteTableData))]
    [XmlInclude(typeof(SqlTableData))]
    public class TableData : DbBaseData
    {
        #region Constant Fields

        /// <summary>
        /// {0} is the table name, normalized by the provider when there is one, and {1} holds the
        /// column and constraint lines with the final comma and newline already removed.
        /// </summary>
        private const string tableFormat = "CREATE TABLE {0} (\r\n{1}\n)";

        /// <summary>
        /// Five slots: name, type, then three clauses whose order each branch of ToString chooses;
        /// an empty clause leaves a trailing space that ToString trims.
        /// </summary>
        private const string columnFormat = "{0} \t {1} \t {2} {3} {4}";

        /// <summary>
        /// Column Format
        /// </summary>
        private const string columnFormatMySQL = "{0} \t {1} \t {2} {3} {4} {5}";

        /// <summary>
        /// One line per relation; when it is the last line of the statement its comma and newline
        /// are cut off.
        /// </summary>
        private const string foreignKeyFormat = "FOREIGN KEY ({0}) REFERENCES {1}({2}),\n";

        private const string columnFormatSQLite = "{0} \t {1} \t {2} {3} {4}";

        /// <summary>
        /// Used for SQLite auto-increment columns: name, type, primary key clause and the
        /// AUTOINCREMENT keyword, with no NOT NULL or DEFAULT slot.
        /// </summary>
        private const string columnFormatSQLiteDefault = "{0} \t {1} \t {2} {3}";

        #endregion

        #region Private Attributes

        /// <summary>
        /// Numeric size kept apart from the DataSize text; nothing here converts between the two.
        /// </summary>
        private long size;

        /// <summary>
        /// The definition.
        /// </summary>
        private string definition = string.Empty;

        /// <summary>
        /// The columns.
        /// </summary>
        private ColumnDataContainer columns = new ColumnDataContainer();

        /// <summary>
        /// The data size.
        /// </summary>
        private string datasize = string.Empty;

        /// <summary>
        /// The relations.
        /// </summary>
        private RelationDataCollection relations = new RelationDataCollection();

        /// <summary>
        /// The triggers.
        /// </summary>
        private TriggerDataCollection triggers = new TriggerDataCollection();

        /// <summary>
        /// The indexes.
        /// </summary>
        private IndexDataCollection<IndexData> indexes = new IndexDataCollection<IndexData>();

        #endregion

        #region .Ctor

        /// <summary>
        /// Initializes a new instance of the TableData class.
        /// </summary>
        public TableData()
        {
        }

        /// <summary>
        /// Sets only type, provider and name; NormalizedName is left unset, unlike the schema
        /// overload below.
        /// </summary>
        public TableData(string tableName, DatabaseProvider provider)
        {
            DbObjectType = DbObjectType.Table;
            Provider = provider;
            Name = tableName;
        }

        /// <summary>
        /// The older model's view of a table of the object model: name, schema and columns.
        /// </summary>
        public static implicit operator TableData(Cymevio.Database.Objects.DbTable table)
        {
            // A null table converts to null, not to an empty TableData.
            if (table == null)
                return null;
            // The three-argument constructor fills NormalizedName from the provider; Schema is set
            // on the next line because that constructor only hands the schema to the provider.
            var data = new TableData(table.Schema, table.Name, table.DbProvider) { Comment = table.Comment };
            data.Schema = table.Schema;
            // OfType skips any column entry that is not a DbColumn; relations, triggers and
            // indexes are not copied, so ToString of the result emits no FOREIGN KEY lines.
            foreach (var col in table.Columns.OfType<Cymevio.Database.Objects.DbColumn>())
            {
                // NotNull becomes true when the source column is marked NotNull or disallows
                // DBNull, so NotNull false with AllowDBNull false still yields a NOT NULL column.
                data.Columns.Items.Add(new ColumnData
                {
                    Name = col.Name,
                    ColumnTypeName = col.ColumnTypeName,
                    DefaultValue = col.DefaultValue,
                    NotNull = col.NotNull || !col.AllowDBNull,
                    IsPrimaryKey = col.IsPrimaryKey,
                    AutoIncrement = col.AutoIncrement,
                    Unique = col.Unique
                });
            }
            return data;
        }

        public TableData(string schema, string tableName, DatabaseProvider provider)
        {
            DbObjectType = DbObjectType.Table;
            Provider = provider;
            Name = tableName;
            if (provider != null)
            {
                // With no provider, NormalizedName stays unset and the schema argument is not
                // kept.
                NormalizedName = provider.FullQualifiedName(schema, tableName);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the table definition.
        /// </summary>
        [Category("Common")]
        public string Definition { get { return this.definition; } set { this.definition = value; } }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ColumnDataContainer Columns { get { return this.columns; } set { this.columns = value; } }

        /// <summary>
        /// Gets or sets the data size.
        /// </summary>
        [Category("Size")]
        public string DataSize { get { return this.datasize; } set { this.datasize = value; } }
        // Store as string

        [Browsable(false)]
        [Category("Size")]
        public long Size { get { return this.size; } set { this.size = value; } }

        // Store as long

        /// <summary>
        /// Gets or sets the relations.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public RelationDataCollection Relations { get { return this.relations; } set { this.relations = value; } }

        /// <summary>
        /// Gets or sets the triggers.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public TriggerDataCollection Triggers { get { return this.triggers; } set { this.triggers = value; } }

        /// <summary>
        /// Gets or sets the indexes.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public IndexDataCollection<IndexData> Indexes { get { return this.indexes; } set { this.indexes = value; } }

        /// <summary>
        /// Comment
        /// </summary>
        private string comment = string.Empty;

        /// <summary>
        /// Gets or sets comment.
        /// </summary>
        [ReadOnly(false)]
        [Category("Common")]
        public string Comment { get { return this.comment; } set { this.comment = value; } }

        #endregion



        /// <summary>
        /// To String.
        /// </summary>
        /// <returns>
        /// The CREATE TABLE statement of a table.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();

            // Columns are emitted in Items order, each as one line ending in a comma and newline.
            foreach (ColumnData cd in this.Columns.Items)
            {
                string notnull = cd.NotNull ? " NOT NULL" : string.Empty;
                string pkey = cd.IsPrimaryKey ? " PRIMARY KEY" : string.Empty;
                // The default is always written as a quoted string literal with single quotes
                // doubled, so a default of it's becomes DEFAULT 'it''s'.
                string defvalue = cd.DefaultValue.Length > 0 ? " DEFAULT '" + cd.DefaultValue.Replace("'", "''") + "'" : string.Empty;
                string columnStr = string.Empty;
                // Empty when there is no provider or the column is not auto-increment; otherwise
                // the engine-specific keyword.
                string autoIncString = this.GetAutoIncrement(cd);

                // MySQL and Ingres, SQL Server and DB2 use the six-slot layout with the
                // auto-increment keyword last; Oracle and Informix use the five-slot layout
                // without it; a null provider or an unlisted engine falls to the last branch.
                if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.MySQL) || this.Provider != null && this.Provider.ProviderType == ProviderType.Ingres)
                {
                    columnStr = string.Format(columnFormatMySQL, cd.Name, cd.ColumnTypeName, pkey, notnull, defvalue, autoIncString);

                    // Trimming removes the gaps left by empty clauses: id INTEGER with only a
                    // primary key gives "id \t INTEGER \t  PRIMARY KEY" before ",\n" is added.
                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }
                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.SQLServer))
                {
                    columnStr = string.Format(columnFormatMySQL, cd.Name, cd.ColumnTypeName, pkey, notnull, defvalue, autoIncString);

                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }
                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.Oracle))
                {
                    // Oracle is interesting in pkey ,notnull are opossite
                    columnStr = string.Format(columnFormat, cd.Name, cd.ColumnTypeName, pkey, defvalue, notnull);

                    // In this layout the DEFAULT clause comes before NOT NULL.
                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }

                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.Informix))
                {
                    // NOT NULL comes ahead of PRIMARY KEY here, then DEFAULT.
                    columnStr = string.Format(columnFormat, cd.Name, cd.ColumnTypeName, notnull, pkey, defvalue);

                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }

                // SQLITE
                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.SQLite))
                {
                    // An AUTOINCREMENT column drops both NOT NULL and any default, leaving name,
                    // type, primary key and the keyword.
                    if (autoIncString.Length > 0)
                    {
                        // Default value cannot be used with AUTOINCREMENT
                        columnStr = string.Format(columnFormatSQLiteDefault, cd.Name, cd.ColumnTypeName, pkey, autoIncString);
                        columnStr = columnStr.TrimEnd(' ') + ",\n";
                    }
                    else
                    {
                        // autoIncString is empty here, so the sixth argument has no slot and the
                        // line matches the default layout.
                        columnStr = string.Format(columnFormat, cd.Name, cd.ColumnTypeName, pkey, notnull, defvalue, autoIncString);
                        columnStr = columnStr.TrimEnd(' ') + ",\n";
                    }
                }
                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.DB2))
                {
                    columnStr = string.Format(columnFormatMySQL, cd.Name, cd.ColumnTypeName, pkey, notnull, defvalue, autoIncString);

                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }
                else if ((this.Provider != null) && (this.Provider.ProviderType == ProviderType.MSAccess))
                {
                    // Access takes AUTOINCREMENT as the column type, not as a clause after it.
                    columnStr = string.Format(columnFormat, cd.Name, autoIncString.Length > 0 ? autoIncString : cd.ColumnTypeName, pkey, notnull, defvalue);

                    // An auto-increment column id becomes "id \t AUTOINCREMENT \t  PRIMARY KEY",
                    // with its declared type not written.
                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }
                else
                {
                    // This layout writes no auto-increment clause, even for auto-increment
                    // columns.
                    columnStr = string.Format(columnFormat, cd.Name, cd.ColumnTypeName, pkey, notnull, defvalue);

                    columnStr = columnStr.TrimEnd(' ') + ",\n";
                }

                sb.Append(columnStr);
            }

            // Foreign keys follow all columns, each naming one child column, one parent table and
            // one parent column.
            foreach (RelationData rd in this.Relations)
            {
                string constraint = string.Format(foreignKeyFormat, rd.ChildColumn, rd.ParentTable, rd.ParentColumn);
                sb.Append(constraint);
            }

           

            string tableSql = sb.ToString();
            // With no columns and no relations the result is an empty string, not an empty CREATE
            // TABLE.
            if (tableSql.Length != 0)
            {
                // Every appended line ends in ",\n", so dropping two characters removes exactly
                // the last comma and newline.
                tableSql = tableSql.Substring(0, tableSql.Length - 2); // Delete ending comma & CR

                string tableName = this.Name;
                if (this.Provider != null)
                {
                    // The provider's NormalizeSqlName form of Name is used here, not
                    // NormalizedName.
                    tableName = this.Provider.NormalizeSqlName(this.Name);
                }

                tableSql = string.Format(tableFormat, tableName, tableSql);
            }

            return tableSql;
        }


        /// <summary>
        /// Get AutoIncrement depending on database.
        /// </summary>
        /// <param name="cd">
        /// The column data.
        /// </param>
        /// <returns>
        /// Auto increment as string or ""
        /// </returns>
        private string GetAutoIncrement(ColumnData cd)
        {
            // Both early returns give an empty string, so ToString adds no auto-increment text for
            // these columns.
            if (Provider == null)
            {
                return "";
            }

            if (cd.AutoIncrement == false)
            {
                return string.Empty;
            }

            // Ingres and DB2 share one identity clause starting at 1 with step 1; SQLite and MS
            // Access share AUTOINCREMENT.
            switch (this.Provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return "AUTO_INCREMENT";
                case ProviderType.Ingres:
                    return "GENERATED BY DEFAULT AS IDENTITY (START WITH 1  INCREMENT BY 1 NO CACHE)";
                case ProviderType.DB2:
                    return "GENERATED BY DEFAULT AS IDENTITY (START WITH 1  INCREMENT BY 1 NO CACHE)";
                case ProviderType.SQLite:
                    return "AUTOINCREMENT";
                case ProviderType.SQLServer:
                    return "IDENTITY";
                case ProviderType.MSAccess:
                    return "AUTOINCREMENT";
                // Unlisted engines such as Oracle and Informix get AUTO_INCREMENT here, though
                // their ToString branches do not write it.
                default:
                    return "AUTO_INCREMENT";
            }
        }
    }
}
