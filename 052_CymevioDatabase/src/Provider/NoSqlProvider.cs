/*
 * Holds the settings and catalogue shared by the document, graph and key-value providers. The
 * constructor switches queries to JQL with JSON data and turns off views, procedures, triggers,
 * relations, plans and column edits, so callers that read these flags will not offer them. The
 * catalogue is a single Collections category. Save, delete and update throw NotSupportedException
 * unless a derived provider overrides them.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Query;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Base of the document, graph and key-value stores: they are queried with their own
    /// language (JQL), return documents, and keep no SQL catalogue.
    /// </summary>
    public abstract class NoSqlProvider : DatabaseProvider
    {
        protected NoSqlProvider()
        {
            // These defaults run before the derived constructor, so a derived provider can still
            // switch any flag back on.
            QueryLanguage = NQueryLanguage.Jql;
            DataFormat = DataFormat.Json;
            SupportView = false;
            SupportProcedure = false;
            SupportTriggers = false;
            SupportRelations = false;
            SupportExplainPlan = false;
            SupportsColumnAdd = false;
            SupportsColumnAlter = false;
            SupportsColumnDrop = false;
        }

        public virtual DataTree ExecuteSave(JsonQueryData jQuery)
        {
            throw new NotSupportedException(ProviderType + " does not save documents by command.");
        }

        public virtual void ExecuteDelete(JsonQueryData jQuery)
        {
            throw new NotSupportedException(ProviderType + " does not delete documents by command.");
        }

        public virtual string ExecuteUpdate(JsonQueryData jQuery)
        {
            // The collection name and the main query text are passed to the string overload. An
            // override of that overload therefore serves both update entry points.
            return ExecuteUpdate(jQuery.CollName, jQuery.MainQuery);
        }

        public override string ExecuteUpdate(string tableName, string json)
        {
            throw new NotSupportedException(ProviderType + " does not update documents by command.");
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            return new List<DbObjectCategory> { new DbObjectCategory("Collections", DbObjectType.Collection, ImageLib.Collection16) };
        }

        /// <summary>
        /// The backup tree offers the same single Collections category as the browse tree.
        /// </summary>
        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            return GetSchemaObjects();
        }

        public override List<DbObjectType> GetDbObjectTypes()
        {
            return new List<DbObjectType> { DbObjectType.Collection };
        }

        public override List<DbObjectType> GetDataSchemaObjects()
        {
            return new List<DbObjectType> { DbObjectType.Collection };
        }

        public override DbObjectType GetDataObjectType()
        {
            return DbObjectType.Collection;
        }
    }
}
