using Cymevio.Database.Data;
using System;

namespace Cymevio.Data.Base
{
    /// <summary>
    /// Overrides default persistence for cases where developers want to control
    /// how its data is persisted to disk (binary, xml, json or custom)
    ////
    ////Conform to whatever external store you like. such as Sql, Mongo etc
    /// </summary>
    public interface IDbContext : IDisposable
    {
        void Init();

        /// <summary>
        /// Creates a new database if none exists. Checks the schema and creates any missing tables if the database exists.
        /// </summary>
        /// <param name="dropExisting">if set to <c>true</c> drops and recreates the database.</param>
        /// <returns></returns>
        bool CreateSchema<T>(bool dropExisting = false);

        /// <summary>
        /// Drops the specified object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        bool Drop<T>(T obj);

        /// <summary>
        /// Only Objects constrains T to reference types; Save, Drop, Delete, Query and CreateSchema
        /// accept value types too.
        /// </summary>
        DataItems<T> Objects<T>() where T : class;

        /// <summary>
        /// Save, Drop and Delete report their outcome through the returned bool.
        /// </summary>
        bool Save<T>(T obj);

        DataItems<T> Query<T>(string queryText);

        bool Delete<T>(T obj);
    }
}
