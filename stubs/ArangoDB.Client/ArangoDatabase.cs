// Stand-in for ArangoDB.Client: the settings and database types 052 ArangoProvider uses; no ArangoDB server can be had here, so each call to the server fails as an unreachable server does.
using System;
using System.Collections.Generic;
using System.Net;
using ArangoDB.Client.Data;

namespace ArangoDB.Client
{
    public enum IdentifierType
    {
        Key,
        Handle
    }

    public class CollectionPropertySetting
    {
        /// <summary>
        /// The body is empty, so the name has no effect here; ArangoDB.Client keeps it as the
        /// default member name that maps to the document key or handle.
        /// </summary>
        public void ChangeIdentifierDefaultName(IdentifierType type, string name)
        {
        }
    }

    public class DatabaseSharedSetting
    {
        public string Url { get; set; }
        public string Database { get; set; }
        public NetworkCredential Credential { get; set; }
        public NetworkCredential SystemDatabaseCredential { get; set; }
        public CollectionPropertySetting Collection { get; } = new CollectionPropertySetting();
    }

    public interface ICursor<T> : IEnumerable<T>
    {
        IEnumerable<T> AsEnumerable();
    }

    public interface IDocumentCollection
    {
        IDocumentIdentifierResult Insert(object document);
        IDocumentIdentifierResult Update(object document);
    }

    public interface IArangoDatabase : IDisposable
    {
        IDocumentCollection Collection(string name);
        CreateCollectionResult CreateCollection(string name);
        ICursor<T> CreateStatement<T>(string query, IDictionary<string, object> bindVars);
        List<CreateCollectionResult> ListCollections(bool excludeSystem);
        List<string> ListDatabases();
        List<GraphIdentifierResult> ListGraphs();
    }

    public class ArangoDatabase : IArangoDatabase
    {
        readonly DatabaseSharedSetting setting;

        public ArangoDatabase(DatabaseSharedSetting setting)
        {
            this.setting = setting;
        }

        /// <summary>
        /// The name is not kept, so every collection is alike, while ArangoDB.Client binds the
        /// collection to that name on the server.
        /// </summary>
        public IDocumentCollection Collection(string name) => new DocumentCollection(this);

        public CreateCollectionResult CreateCollection(string name) => throw Unreachable();

        public ICursor<T> CreateStatement<T>(string query, IDictionary<string, object> bindVars) => throw Unreachable();

        public List<CreateCollectionResult> ListCollections(bool excludeSystem) => throw Unreachable();

        public List<string> ListDatabases() => throw Unreachable();

        public List<GraphIdentifierResult> ListGraphs() => throw Unreachable();

        public void Dispose()
        {
        }

        internal Exception Unreachable() => new WebException("Unable to connect to the remote server " + setting.Url, WebExceptionStatus.ConnectFailure);

        class DocumentCollection : IDocumentCollection
        {
            readonly ArangoDatabase database;

            public DocumentCollection(ArangoDatabase database)
            {
                this.database = database;
            }

            public IDocumentIdentifierResult Insert(object document) => throw database.Unreachable();

            public IDocumentIdentifierResult Update(object document) => throw database.Unreachable();
        }
    }
}

namespace ArangoDB.Client.Data
{
    public interface IDocumentIdentifierResult
    {
    }

    public class CreateCollectionResult
    {
        public string Name { get; set; }
    }

    public class GraphIdentifierResult
    {
        public string Key { get; set; }
    }
}
