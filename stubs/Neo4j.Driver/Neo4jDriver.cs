// Stand-in for the Neo4j .NET driver (Neo4j.Driver): the driver types 052 uses; no Neo4j server can be had here, so running a query fails as an unreachable server does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Neo4j.Driver
{
    public interface IAuthToken
    {
    }

    public static class AuthTokens
    {
        /// <summary>
        /// The username and password are dropped in this stub; the real token carries them to the
        /// server.
        /// </summary>
        public static IAuthToken Basic(string username, string password) => new BasicAuthToken();

        class BasicAuthToken : IAuthToken
        {
        }
    }

    public static class GraphDatabase
    {
        // Like the real driver, this connects only when a query runs.
        public static IDriver Driver(string uri, IAuthToken authToken) => new Driver(new Uri(uri));
    }

    public class SessionConfigBuilder
    {
        /// <summary>
        /// The database name is ignored here, while the real builder makes the session use that
        /// database.
        /// </summary>
        public SessionConfigBuilder WithDatabase(string database) => this;
    }

    public interface IDriver
    {
        ISession Session();
        ISession Session(Action<SessionConfigBuilder> action);
        Task CloseAsync();
    }

    public interface ISession : IDisposable
    {
        IResult Run(string query);
        IResult Run(string query, IDictionary<string, object> parameters);
    }

    public interface IAsyncSession
    {
        Task<IResultCursor> RunAsync(string query, object parameters);
        Task<IResultCursor> RunAsync(string query, IDictionary<string, object> parameters);
    }

    public interface IResultCursor
    {
        Task<IResultSummary> ConsumeAsync();
    }

    public interface IResult : IEnumerable<IRecord>
    {
        IReadOnlyList<string> Keys { get; }
    }

    public interface IRecord
    {
        object this[string key] { get; }
        IReadOnlyDictionary<string, object> Values { get; }
        IReadOnlyList<string> Keys { get; }
    }

    public interface IResultSummary
    {
    }

    public interface IEntity
    {
        long Id { get; }
        IReadOnlyDictionary<string, object> Properties { get; }
    }

    public interface INode : IEntity
    {
        IReadOnlyList<string> Labels { get; }
    }

    public interface IRelationship : IEntity
    {
        string Type { get; }
        long StartNodeId { get; }
        long EndNodeId { get; }
    }

    public interface IPath
    {
        INode Start { get; }
        INode End { get; }
        IReadOnlyList<INode> Nodes { get; }
        IReadOnlyList<IRelationship> Relationships { get; }
    }

    public interface IPlan
    {
        string OperatorType { get; }
        IDictionary<string, object> Arguments { get; }
        IList<string> Identifiers { get; }
        IList<IPlan> Children { get; }
    }

    public class ServiceUnavailableException : Exception
    {
        public ServiceUnavailableException(string message) : base(message)
        {
        }
    }

    class Driver : IDriver
    {
        readonly Uri uri;

        public Driver(Uri uri)
        {
            this.uri = uri;
        }

        public ISession Session() => new Session(uri);

        public ISession Session(Action<SessionConfigBuilder> action)
        {
            action(new SessionConfigBuilder());
            return new Session(uri);
        }

        public Task CloseAsync() => Task.CompletedTask;
    }

    class Session : ISession
    {
        readonly Uri uri;

        public Session(Uri uri)
        {
            this.uri = uri;
        }

        public IResult Run(string query) => Run(query, null);

        public IResult Run(string query, IDictionary<string, object> parameters)
        {
            // Run never contacts a server in this stub and always throws, naming the host and its
            // port, or 7687 when the URI has none; the real session connects and runs the query.
            throw new ServiceUnavailableException($"Failed to connect to server {uri.Host}:{(uri.Port > 0 ? uri.Port : 7687)}: the server is unreachable.");
        }

        public void Dispose()
        {
        }
    }
}
