/*
 * Builds property containers for a selected database object, according to the connection's
 * provider type. GetPropertyContainer dispatches on an object-kind string to one builder per kind.
 * Each builder then switches on provider.ProviderType and returns null for any provider it does
 * not cover. The database and procedure builders also ask the provider to fill the container's
 * info object. The other builders only construct a container from the object name, without
 * querying.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Data.Property;
using Cymevio.Database.Data.Property.Server;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Data.Property.Database;
using Cymevio.Database.Provider.MySQL.Data;
using Cymevio.Database.Provider.SQLite.Data;
using Cymevio.Database.Provider.PostgreSQL.Data;
using Cymevio.Database.Data.Property.Table;
using Cymevio.Database.Data.Property.MySQL;
using Cymevio.Database.Data.Property.Trigger;


namespace Cymevio.Database.Logic.Property
{
    /// <summary>
    /// Stateless; every builder works only from its arguments, so one instance can serve any
    /// connection.
    /// </summary>
    public class ObjectPropertyManager
    {
        /// <summary>
        /// Type of Property. Table , View , Procedure or Server
        /// </summary>
        public enum PropertyType
        {
            /// <summary>
            /// GetPropertyContainer receives these names as strings rather than enum values.
            /// </summary>
            Table,
            View,
            Procedure,
            Server,
            Database,
            Trigger,
            /// <summary>
            /// User and None have no matching case in GetPropertyContainer, so passing their names
            /// returns null.
            /// </summary>
            User,
            None

        }

       
        public ObjectPropertyManager()
        {
          
        }

        /// <summary>
        /// Return PropertyContaier by selected object and connection type
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public BasePropertyContainer GetPropertyContainer(DatabaseProvider provider , string proType , object obj , string objectName )
        {
            // The match is exact and case-sensitive: "Table" reaches the table builder, while
            // "table" falls to default and returns null. The obj argument is passed on only for
            // Database.
            switch (proType)
            {
                case "Table":
                    return GetTablePropertyContainer(provider, objectName);
                case "View":
                    return GetViewPropertyContainer(provider, objectName);
                case "Procedure":
                    return GetProcedurePropertyContainer(provider, objectName);
                case "Server":
                    return GetServerPropertyContainer(provider, objectName);
                case "Database":
                    return GetDatabasePropertyContainer(provider, obj , objectName);
                case "Trigger":
                    return GetTriggerPropertyContainer(provider, objectName);
                default:
                    break;
            }
            // Reached for User, None, or any string not listed above.
            return null;
        }

        /// <summary>
        /// Return PropertyContainer with selected database
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public BasePropertyContainer GetDatabasePropertyContainer( DatabaseProvider provider , object obj , string dbName)
        {
            // Only MySQL, SQLite and PostgreSQL are handled. Each case takes the same three steps
            // with its own container and data type.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:

                    MySQLDatabasePropertyContainer mySQLDbContaienr = new MySQLDatabasePropertyContainer();
                    // The as cast gives null when obj is not a MySQLDatabaseData, and that null is
                    // what gets added and passed to the provider.
                    mySQLDbContaienr.DatabaseInfo = obj as MySQLDatabaseData;

                    // The info object is registered under General before the provider is asked to
                    // fill it.
                    mySQLDbContaienr.AddItem("General", mySQLDbContaienr.DatabaseInfo);
                    
                    provider.GetDatabaseInfo(mySQLDbContaienr.DatabaseInfo);

                    return mySQLDbContaienr;
                    
                // Same steps as MySQL with SQLite types; an obj that is not SQLiteDatabaseData
                // becomes null.
                case ProviderType.SQLite:

                    SQLiteDatabasePropertyContainer sqliteDbPropertyContainer = new SQLiteDatabasePropertyContainer();
                    sqliteDbPropertyContainer.DatabaseInfo = obj as SQLiteDatabaseData;
                
                    sqliteDbPropertyContainer.AddItem("General", sqliteDbPropertyContainer.DatabaseInfo);

                    provider.GetDatabaseInfo(sqliteDbPropertyContainer.DatabaseInfo);
                    return sqliteDbPropertyContainer;
              
                // Same steps again with PostgreSQL types.
                case ProviderType.PostgreSQL:

                    PostgreDbPropertyContainer postgreDbContaienr = new PostgreDbPropertyContainer();
                    postgreDbContaienr.DatabaseInfo = obj as PostgreSQLDatabaseData;

                    postgreDbContaienr.AddItem("General", postgreDbContaienr.DatabaseInfo);
                                        
                    provider.GetDatabaseInfo(postgreDbContaienr.DatabaseInfo);

                    return postgreDbContaienr;
                default:
                    // Any other provider gets no database container.
                    return null;
            }
           
        }

        /// <summary>
        /// Return Server PropertyContainer with the connection
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public BasePropertyContainer GetServerPropertyContainer(DatabaseProvider provider , string dbName)
        {
            // Only MySQL gets a server container, built with no arguments; every other provider
            // yields null.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:

                    return new MySQLServerPropertyContainer();
                default:            
                    return null;
            }
        }

        /// <summary>
        /// Return Table PropertyContainer with the selected table
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public BasePropertyContainer GetTablePropertyContainer(DatabaseProvider provider, string tableName)
        {
            // Supported for MySQL and SQLite only. The container is built from the table name
            // alone, and no provider call happens here.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    MySQLTablePropertyContainer myTableContainer = new MySQLTablePropertyContainer( tableName);
                   
                    return myTableContainer;
               
                case ProviderType.SQLite:
                    SQLiteTablePropertyContainer sqliteTableContainer = new SQLiteTablePropertyContainer(tableName);

                    return sqliteTableContainer;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Return View PropertyContainer with the selected view
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public BasePropertyContainer GetViewPropertyContainer(DatabaseProvider provider, string tableName)
        {
            // MySQL, SQLite and PostgreSQL each get a view container built from the name passed as
            // tableName.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return new MySQLViewPropertyContainer(tableName);                   

                case ProviderType.SQLite:
                    SQLiteViewPropertyContainer sqliteViewCainer = new SQLiteViewPropertyContainer(tableName);

                    return sqliteViewCainer;
                case ProviderType.PostgreSQL:
                    PostgreViewPropertyContainer postreViewCainer = new PostgreViewPropertyContainer(tableName);

                    return postreViewCainer;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Return Trigger PropertyContainer with the selected trigger
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public BasePropertyContainer GetTriggerPropertyContainer(DatabaseProvider provider, string tableName)
        {
            // MySQL and SQLite only; the tableName parameter carries the trigger's name.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return new MySQLTriggerPropertyContainer(tableName);

                case ProviderType.SQLite:
                    SQLiteTriggerPropertyContainer sqliteTriggerCainer = new SQLiteTriggerPropertyContainer(tableName);

                    return sqliteTriggerCainer;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Return Procedure PropertyContainer with the selected procedure
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="procName"></param>
        /// <returns></returns>
        public BasePropertyContainer GetProcedurePropertyContainer( DatabaseProvider provider , string procName)
        {
            // MySQL and PostgreSQL only. The container is created from the procedure name, then
            // the provider fills its ProcedureInfo before the container is returned.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    MySQLProcedurePropertyContainer mySQLProceContainer = new MySQLProcedurePropertyContainer(procName);
                    provider.GetProcedureInfo(mySQLProceContainer.ProcedureInfo);

                    return mySQLProceContainer;
                case ProviderType.PostgreSQL:
                    PostgreProcedurePropertyContainer posgreProceContainer = new PostgreProcedurePropertyContainer(procName);
                    provider.GetProcedureInfo(posgreProceContainer.ProcedureInfo);
                    return posgreProceContainer;
                default:
                    return null;
            }
        }
    }
}
