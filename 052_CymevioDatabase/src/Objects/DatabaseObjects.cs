/*
 * Defines two enums: DbObjectType names the kinds of objects a database browser can list, and
 * QueryCommandType names kinds of statements and commands. Both mix upper-case and mixed-case
 * names and end with aliases that reuse earlier values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Data;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Query;
using Cymevio.Database.Provider;
using Cymevio.Data.Base;

namespace Cymevio.Database.Objects
{
    public enum DbObjectType
    {
        Table = 1, 
       View,
       Procedure,
       Function,
       Index,
       User,
       Trigger, 
       /// <summary>
       /// Explicit values break the running count here: Trigger is 7, Sequence is 9 and Cursor is
       /// 8, so 8 and 9 appear in reverse order of declaration.
       /// </summary>
       Sequence = 9, 
       Cursor = 8,
       /// <summary>
       /// Rule restarts the count at 16, so Action is 17, Domain is 18 and each later name is one
       /// more; no name takes a value from 10 through 15.
       /// </summary>
       Rule = 16,
       Action, 
       Domain,
       Generator, 
       File,
       Folder,
       Exception,
       Collection,
       Document,
       Column,
       Relation,
       Package,
       Plugin,
       Partition,
       Database,
       Schema,
       Cluster,
       DBLink,
       DBRef,
       Constraint, 
       Synonym,
       Operator,
       Dimension,
       Java,
       JavaClass,
       JavaScript,
       Host,
       Event,
       Connection,
       ViewColumn,
       MaterializedView,
       MaterializedViewLog,
       Context,
       Directory,
       Dictionary,
       Profile,
       Tablespace,
       Role,
       Parameter,
       Task,
       Job,
       UnknownType,
       StorageEngine,
       Log,
       Custom,
       RecycleBin,
       DataTable,
       ForeignKey,
       PrimaryKey,
        Routine,
        InfoSchema, DataSet, Script, Graph, Attribute, Item, Topic, Broker, Group, Member,Node, Bucket, Service, Class, PLAN_GUIDE, CLR_TABLE_VALUED_FUNCTION, CLR_STORED_PROCEDURE, CLR_SCALAR_FUNCTION, CLR_TRIGGER, AGGREGATE_FUNCTION, SQL_SCALAR_FUNCTION,
       REPLICATION_FILTER_PROCEDURE, SERVICE_QUEUE, SQL_INLINE_TABLE_VALUED_FUNCTION, SQL_TABLE_VALUED_FUNCTION, EXTENDED_STORED_PROCEDURE, Application, None,
       Databases, DbUser, Undefined, StoredProcedure, ProcedureExecuter, Neo4J, ForeignTable, DocumentCollection, Diagram, DbDiagram,
       Views, Users, Unknown, Tablespaces, Tables, TableIndex, Sequences, Schemas, SchemaItems, Query, Procedures, JsonScript, Functions, Domains,
       DbConstraint, Container, Collections,
       /// <summary>
       /// Aliases share their target's value, so parsing either name gives the same member, and
       /// converting that value to a string may yield either name.
       /// </summary>
       TABLE = Table, COLLECTION = Collection, InformationSchema = InfoSchema
    }

    /// <summary>
    /// SELECT starts at 0, and each name without an explicit value takes the next number.
    /// </summary>
    public enum QueryCommandType
    {
        SELECT,
        NOSELECT,
        PROCEDURE,
        TRIGGER,
        FUNCTION,
        PACKAGE,
        UPDATE,
        DELETE,
        DROP,
        ALTER,
        INSERT,
        EXTENSION,
        VARDEF,
        PRINT,
        COMMAND,
        ERROR,
        EVAL,
        AGGREGATE,
        SAVE,
        DISTINCT,
        EXTENSION_CALL,
        FUNCTION_DEF,
        FUNCTION_CALL,
        JSFUNCTION_CALL, EXPRESSION, ASSIGNMENT, FOREACH, IF, ELSE, NONE,
        Text, Explain, COMMENT, AssignExtensionValue, AssignVariable, AssignVariableNoNewLine, Batch, Blank, CallFunction, CmdVariable, Declare, EOF,
        EmptyScale, Escaped, Executable, ExecutableNonQuery, Execute, ExecuteFunction, Ext, ExtCommandName, ExtUssdCommand, Go, InnerQuery,
        Input, InsertQuery, LibFunc, NoResultSet, NoSql, NonQuery, NonSelecQuery, Query, QueryCommand, RecordsAffected, Remove, ResultSet,
        SINSERT, Schema, Script, Search, SelectQuery, SelectSubQuery, SelectVariable, SetQuery, Source, Sp, Statement, Truncate, UpdateQuery,
        With, plQuery,
        /// <summary>
        /// Each alias equals an earlier member, so a switch cannot list both names as separate
        /// cases; Exec maps to Executable, not to Execute.
        /// </summary>
        Procedure = PROCEDURE, Insert = INSERT, Delete = DELETE, Update = UPDATE, Select = SELECT, Print = PRINT, Save = SAVE,
        Distinct = DISTINCT, Eval = EVAL, Exec = Executable, Function = FUNCTION, Package = PACKAGE, Error = ERROR, Extension = EXTENSION, Comment = COMMENT
    }

}
