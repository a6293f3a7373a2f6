/*
 * Maps object types to database tables and back, and sends all SQL work to the DatabaseProvider
 * given at construction. Schema creation, saving and querying go through DataSetSerializer, which
 * turns a type or an object into a DataSet. Delete instead runs the object through XmlSerializer
 * and infers the tables from that XML. Query reuses one cached schema DataSet per type, which is
 * emptied before each use. It fills the type's table, loads its direct child tables row by row and
 * then deserializes the set. Objects hands out one DataItems<T> per type for the lifetime of the
 * instance.
 */
using Cymevio.Data.Base;
using Cymevio.Database.Data.Serializer;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Logic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;

namespace Cymevio.Database.Provider
{
    public class ORMProvider : IDbContext, IDisposable
    {
        /// <summary>
        /// Receives every table create, table save, query and row delete; assigned once in the
        /// constructor.
        /// </summary>
        private readonly DatabaseProvider provider;

        /// <summary>
        /// Keyed by typeof(T). GetSchema clears the rows but keeps the tables, so every Query for
        /// one type shares this same DataSet instance.
        /// </summary>
        private readonly Dictionary<Type, DataSet> schemaCache = new Dictionary<Type, DataSet>();

        private readonly DataSetSerializer dsserializer = new DataSetSerializer();
        /// <summary>
        /// Stored as IList so that DataItems of different element types fit in one dictionary;
        /// Objects casts each entry back to DataItems&lt;T&gt;.
        /// </summary>
        private readonly Dictionary<Type, IList> _objects = new Dictionary<Type, IList>();


        public ORMProvider(DatabaseProvider provider)
        {
            this.provider = provider;
        }



        #region Public Methods

        public void Init()
        {
        }


        public bool Drop<T>(T obj)
        {
            return true;
        }

        /// <summary>
        /// Drop failures are swallowed, so a table that does not exist yet does not stop the run.
        /// Returns true whenever no exception escapes. Example: if the sort yields [A, B], the
        /// drops run A then B and the creates run B then A.
        /// </summary>
        public bool CreateSchema<T>(bool dropExisting = false)
        {
            var tables = DataSetSorter.Sort(dsserializer.CreateSchema<T>(), false, false);
            var dbtables = new List<DbTable>();
            foreach (DataTable table in tables)
            {
                var dbtab = new DbTable(table, provider);
                dbtables.Add(dbtab);
            }
            if (dropExisting)
                foreach (var dbtab in dbtables)
                {
                    // Each Drop has its own try, so one failing table does not stop the remaining
                    // drops or the create step.
                    try
                    {
                        dbtab.Drop();
                    }
                    catch (Exception)
                    {
                    }
                }

            // Reverses the sorted order, so tables are created in the opposite order to the one
            // they were dropped in.
            dbtables.Reverse();
            foreach (var dbtab in dbtables)
            {
                provider.CreateTable(dbtab);
            }

            return true;
        }


        public virtual bool Save<T>(T obj)
        {
            // The tables are saved in ds.Tables order. Each save is passed the table's rows
            // together with a select-all text built from the table name.
            var dss = new DataSetSerializer();
            using (var ds = dss.Serialize<T>(obj))
            {
                foreach (DataTable table in ds.Tables)
                {
                    provider.SaveTable(null, table.TableName, table, $"select * from {table.TableName}");
                }
            }

            return true;
        }

        private DataSet GetSchema<T>()
        {
            var type = typeof(T);
            // Builds the schema on the first request for a type only; later calls return the
            // cached instance.
            if (!schemaCache.TryGetValue(type, out var ds))
            {
                ds = dsserializer.CreateSchema<T>();
                schemaCache.Add(type, ds);
            }

            // Clear removes the rows left by an earlier query but keeps the tables, columns and
            // relations, so each Query starts from empty tables.
            ds.Clear();
            return ds;
        }


        /// <summary>
        /// The rows from an earlier Query for the same T live in the shared cached set and are
        /// wiped by the next call. The using disposes the value returned by ExecuteQuery, not
        /// schemads.
        /// </summary>
        public DataItems<T> Query<T>(string commandText)
        {
            var type = typeof(T);
            var schemads = GetSchema<T>();
            using (provider.ExecuteQuery(schemads, type.Name, commandText))
            {

                LoadChild<T>(type, schemads, schemads);
                return dsserializer.Deserialize<T>(schemads);
            }
        }

        private void LoadChild<T>(Type type, DataSet ds, DataSet schemads)
        {
            var parentTable = ds.Tables[DataSetSerializer.GetTableName(type)];
            // Only the first primary key column is used. A table with no primary key makes this
            // index throw.
            var dataColumn = parentTable.PrimaryKey[0];
            foreach (DataRelation drel in parentTable.ChildRelations)
            {
                foreach (DataRow drow in parentTable.Rows)
                {
                    // Child tables must be DataTableEx, because TableName is read from the result
                    // of this as-cast.
                    var childTable = drel.ChildTable as DataTableEx;
                    var fieldName = type.Name + "_" + dataColumn.ColumnName;
                    var paramName = "@" + fieldName;
                    var pValue = drow[dataColumn];
                    var qry = "select * from " + childTable.TableName + " where " + fieldName + "=" + paramName;
                    List<DbParameter> pars = new List<DbParameter>(1);
                    var par = provider.CreateParameter(paramName, pValue);
                    pars.Add(par);
                    var dtChild = provider.ExecuteQuery(childTable, "", qry, pars.ToArray());
                }
            }
        }

        /// <summary>
        /// The object is turned into tables through XML; InferSchema builds the tables and columns
        /// from the serialized object.
        /// </summary>
        public bool Delete<T>(T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var ds = new DataSet("DataSet"))
            {
                using (var memStream = new System.IO.MemoryStream())
                {
                    serializer.Serialize(memStream, obj);
                    memStream.Position = 0;
                    ds.ReadXml(memStream, XmlReadMode.InferSchema);
                    // AcceptChanges marks the inferred rows Unchanged. The later Delete calls then
                    // mark them Deleted instead of removing Added rows from the table outright.
                    ds.AcceptChanges();
                    memStream.Close();
                }


                foreach (DataTable table in ds.Tables)
                {
                    // The rows are copied first, so SaveRows gets exactly the row objects that
                    // were marked Deleted.
                    var list = new List<DataRow>(table.Rows.Count);
                    foreach (DataRow row in table.Rows)
                    {
                        list.Add(row);
                    }

                    foreach (DataRow row in list)
                    {
                        row.Delete();
                    }

                    provider.SaveRows(list.ToArray(), $"select * from {table.TableName}");
                }
            }

            return true;
        }

        public DataItems<T> Objects<T>() where T : class
        {
            var type = typeof(T);
            // The first call for a type creates and stores the collection; later calls return that
            // same instance.
            if (!_objects.TryGetValue(type, out var list))
            {
                list = new DataItems<T>();
                _objects.Add(type, list);
            }

            return (DataItems<T>) list;
        }

        public void Dispose()
        {
        }

        #endregion

    }
}
