/*
 * Read-only property-grid views of what the database engines report about databases, procedures,
 * tables, views and triggers. Each engine's class derives from a shared base (DatabaseInfoData,
 * ProcedureData, TableData, ViewData or TriggerData) and adds only the catalogue fields that
 * engine has. The constructors pass the object name straight to the base, and table classes also
 * pass the provider. Every property carries ReadOnly(true), so the grid shows values without
 * allowing edits, and a Category that groups it under Common or Size. String properties start as
 * empty strings, so a field the catalogue leaves unfilled shows blank rather than null.
 */
using System;
using System.ComponentModel;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;

// Property-grid objects of the engines' catalogue rows. DatabaseProvider.GetDatabaseInfo and
// GetProcedureInfo fill them from the catalogue by column name (underscores dropped).
namespace Cymevio.Database.Data.Property.Database
{
    /// <summary>
    /// Holds the fields that every engine's database view shows; the engine classes below add their
    /// own fields to these three.
    /// </summary>
    public class DatabaseInfoData
    {
        [Category("Common"), ReadOnly(true)] public string Name { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string DatabasePath { get; set; } = string.Empty;
        [Category("Size"), ReadOnly(true)] public string Size { get; set; } = string.Empty;
    }

    public class MySQLDatabaseData : DatabaseInfoData
    {
        /// <summary>
        /// With underscores removed this name matches the catalogue column
        /// default_character_set_name, letter case aside, which is how the filling code finds it.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public string DefaultCharacterSetName { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string DefaultCollationName { get; set; } = string.Empty;
    }

    public class PostgreSQLDatabaseData : DatabaseInfoData
    {
        [Category("Common"), ReadOnly(true)] public string Encoding { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string DatCollate { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string DatCType { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public bool DatAllowConn { get; set; }
        /// <summary>
        /// Holds the catalogue number unchanged, so PostgreSQL's -1, meaning no limit, is shown as
        /// -1.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public int DatConnLimit { get; set; }
    }

    /// <summary>
    /// Adds no fields, so a SQLite database shows only the base name, path and size.
    /// </summary>
    public class SQLiteDatabaseData : DatabaseInfoData
    {
    }
}

namespace Cymevio.Database.Provider.MySQL.Data
{
    [Serializable]
    public class MySQLProcedureData : ProcedureData
    {
        public MySQLProcedureData(string name) : base(name)
        {
        }

        [Category("Common"), ReadOnly(true)] public string Definer { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string SecurityType { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string SqlMode { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string RoutineComment { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string Created { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string LastAltered { get; set; } = string.Empty;
    }

    [Serializable]
    public class MySQLTableData : TableData
    {
        /// <summary>
        /// Unlike the procedure, view and trigger classes, table classes also hand their provider
        /// to the base.
        /// </summary>
        public MySQLTableData(string tableName, DatabaseProvider provider) : base(tableName, provider)
        {
        }

        [Category("Common"), ReadOnly(true)] public string Engine { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string RowFormat { get; set; } = string.Empty;
        /// <summary>
        /// Row counts and lengths are long because on large tables they can pass int's limit of
        /// 2,147,483,647.
        /// </summary>
        [Category("Size"), ReadOnly(true)] public long TableRows { get; set; }
        [Category("Size"), ReadOnly(true)] public long AvgRowLength { get; set; }
        [Category("Size"), ReadOnly(true)] public long DataLength { get; set; }
        [Category("Size"), ReadOnly(true)] public long IndexLength { get; set; }
        /// <summary>
        /// Holds the next counter value the catalogue reports, and stays 0 when the catalogue
        /// leaves it unfilled.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public long AutoIncrement { get; set; }
        /// <summary>
        /// Times are kept as the text the provider fills in and are not parsed into DateTime.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public string CreateTime { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string UpdateTime { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string TableCollation { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string TableComment { get; set; } = string.Empty;
    }
}

namespace Cymevio.Database.Provider.PostgreSQL.Data
{
    [Serializable]
    public class PostgreSQLProcedureData : ProcedureData
    {
        public PostgreSQLProcedureData(string name) : base(name)
        {
        }

        [Category("Common"), ReadOnly(true)] public string ExternalLanguage { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string DataType { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string SecurityType { get; set; } = string.Empty;
    }

    [Serializable]
    public class PostgreSQLTableData : TableData
    {
        public PostgreSQLTableData(string tableName, DatabaseProvider provider) : base(tableName, provider)
        {
        }

        [Category("Common"), ReadOnly(true)] public string TableOwner { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string TableSpace { get; set; } = string.Empty;
        /// <summary>
        /// Each flag is false both when the table has none and when nothing filled it.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public bool HasIndexes { get; set; }
        [Category("Common"), ReadOnly(true)] public bool HasTriggers { get; set; }
    }
}

namespace Cymevio.Database.Data.Property.MySQL
{
    /// <summary>
    /// Adds no fields beyond those of ViewData.
    /// </summary>
    [Serializable]
    public class SQLiteViewData : ViewData
    {
        public SQLiteViewData(string viewName) : base(viewName)
        {
        }
    }

    [Serializable]
    public class PostgreSQLViewData : ViewData
    {
        public PostgreSQLViewData(string viewName) : base(viewName)
        {
        }

        [Category("Common"), ReadOnly(true)] public string ViewOwner { get; set; } = string.Empty;
    }
}

namespace Cymevio.Database.Data.Property.Trigger
{
    [Serializable]
    public class MySQLTriggerData : TriggerData
    {
        public MySQLTriggerData(string name) : base(name)
        {
        }

        /// <summary>
        /// EventManipulation names the statement that fires the trigger and ActionTiming says
        /// whether it runs before or after that statement; ActionStatement holds the body.
        /// </summary>
        [Category("Common"), ReadOnly(true)] public string EventManipulation { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string ActionTiming { get; set; } = string.Empty;
        [Category("Common"), ReadOnly(true)] public string ActionStatement { get; set; } = string.Empty;
    }
}

namespace Cymevio.Database.Provider.SQLite.Data
{
    [Serializable]
    public class SQLiteTriggerData : TriggerData
    {
        public SQLiteTriggerData(string name) : base(name)
        {
        }
    }
}

namespace Cymevio.Database.Provider.SQLServer.Data
{
    [Serializable]
    public class SqlProcedureData : ProcedureData
    {
    }
}

namespace Cymevio.Database.Provider.Oracle.Data
{
    [Serializable]
    public class OracleProcedureData : ProcedureData
    {
    }
}

namespace Cymevio.Database.Provider.Data.Trigger
{
    [Serializable]
    public class SqlTableData : TableData
    {
    }
}
