/*
 * Keeps a MongoDB connection string but never opens a session. InternConnect stores the string and
 * then throws the error that NotConnected builds, and every query, command, administration and
 * GridFS method throws that same InvalidOperationException. ConvertToBsonValue is the only member
 * that returns a value, and it needs no server: it turns the text of a field editor into a typed
 * BSON value. The JQL query language, the JSON format and the disabled SQL features come from the
 * NoSqlProvider base constructor, which runs before this class's constructor.
 */
using System;
using System.Data;
using System.Globalization;
using Cymevio.Database.Objects;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// MongoDB. No MongoDB client is installed with this build (only the BSON library), so the
    /// server is never reached: Connect fails as with an unreachable server, and every
    /// operation needs that connection.
    /// </summary>
    public class MongoProvider : NoSqlProvider
    {
        public MongoProvider()
        {
            // Data editing is switched on, and the empty quote prefix and suffix leave collection
            // and field names unquoted when the base class builds names.
            ProviderType = ProviderType.MongoDB;
            SupportDataEdit = true;
            QuotePrefix = string.Empty;
            QuoteSuffix = string.Empty;
        }

        internal override void InternConnect(string connectionString)
        {
            // The string is stored before the throw because NotConnected reads the Server value
            // from ConnectionString to build its message.
            ConnectionString = connectionString;
            throw NotConnected();
        }

        private Exception NotConnected()
        {
            // SplitToTokens splits the connection string into key/value tokens and GetValue picks
            // out Server. For "Server=mongo1;Database=shop" the message names "mongo1". When
            // Server is absent or empty the length check fails, and the whole connection string
            // goes into the message instead.
            var url = Util.SqlUtil.GetValue("Server", Util.SqlUtil.SplitToTokens(ConnectionString));
            return new InvalidOperationException("Unable to connect to the MongoDB server " + (url.Length > 0 ? url : ConnectionString) + ": no MongoDB client is installed.");
        }

        /// <summary>
        /// The text of a field editor as a BSON value of the given type.
        /// </summary>
        public BsonValue ConvertToBsonValue(BsonType type, string text)
        {
            // Numbers, decimals and dates are parsed with the invariant culture, so "1.5" reads
            // the same under any user locale. Text the target type cannot parse throws the .NET
            // FormatException or OverflowException. Boolean accepts "true" or "false" in any
            // letter case. Null ignores the text. Document and Array read JSON text such as
            // {"a":1} or [1,2]. String and every type not listed fall to the default case and keep
            // the text unchanged as a BsonString.
            switch (type)
            {
                case BsonType.Int32: return new BsonInt32(int.Parse(text, CultureInfo.InvariantCulture));
                case BsonType.Int64: return new BsonInt64(long.Parse(text, CultureInfo.InvariantCulture));
                case BsonType.Double: return new BsonDouble(double.Parse(text, CultureInfo.InvariantCulture));
                case BsonType.Decimal128: return new BsonDecimal128(decimal.Parse(text, CultureInfo.InvariantCulture));
                case BsonType.Boolean: return BsonBoolean.Create(bool.Parse(text));
                case BsonType.DateTime: return new BsonDateTime(DateTime.Parse(text, CultureInfo.InvariantCulture));
                case BsonType.ObjectId: return new BsonObjectId(ObjectId.Parse(text));
                case BsonType.Null: return BsonNull.Value;
                case BsonType.Document: return BsonDocument.Parse(text);
                case BsonType.Array: return BsonSerializer.Deserialize<BsonArray>(text);
                default: return new BsonString(text);
            }
        }

        public override DataTable ExecuteQuery(DataTable resultTable, string tableName, string queryCmd, System.Data.Common.DbParameter[] parameters = null)
        {
            throw NotConnected();
        }

        public override int ExecuteNonQuery(string sqlCmd)
        {
            throw NotConnected();
        }

        public override DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
        {
            throw NotConnected();
        }

        public override DataTree ExecuteQueryAsDataTree(JsonQueryData qdata)
        {
            throw NotConnected();
        }

        public override string ExecuteInsert(JsonQueryData qd)
        {
            throw NotConnected();
        }

        public override DataTree ExecuteSave(JsonQueryData qd)
        {
            throw NotConnected();
        }

        /// <summary>
        /// The new modifier hides the base void ExecuteDelete instead of overriding it. A call made
        /// through a NoSqlProvider reference reaches the base method, which throws
        /// NotSupportedException rather than the connection error.
        /// </summary>
        public new SafeModeResult ExecuteDelete(JsonQueryData qd)
        {
            throw NotConnected();
        }

        public DataTree ExecuteDistinct(JsonQueryData qd)
        {
            throw NotConnected();
        }

        public DataTree ExecuteEval(JsonQueryData qd)
        {
            throw NotConnected();
        }

        public DataTree EvalJSCode(string code, object[] args)
        {
            throw NotConnected();
        }

        public DataTree ExecuteCommandInRuntime(JsonQueryData qd)
        {
            throw NotConnected();
        }

        public DataTable ExecuteCommandAsTable(JsonQueryData query)
        {
            throw NotConnected();
        }

        public override DataSet ExecuteQueryAsDataset(string cmd)
        {
            throw NotConnected();
        }

        public override DataSet ExecuteQueryAsDS(string collectionName, string filter)
        {
            throw NotConnected();
        }

        public DataTable GetServerBuildInfo()
        {
            throw NotConnected();
        }

        public DataTable GetServerSettings()
        {
            throw NotConnected();
        }

        public void CreateDatabase(DbObject databaseData)
        {
            throw NotConnected();
        }

        public void DropDatabase(string dbName)
        {
            throw NotConnected();
        }

        public void AddUser(DbObject user)
        {
            throw NotConnected();
        }

        public void DropUser(DbObject user)
        {
            throw NotConnected();
        }

        public void SaveDocument(string colName, BsonDocument doc)
        {
            throw NotConnected();
        }

        public void DeleteDocument(string objectName, BsonDocument doc)
        {
            throw NotConnected();
        }

        public string DropAllIndexes(DbObject collection)
        {
            throw NotConnected();
        }

        public string ReIndex(DbObject collection)
        {
            throw NotConnected();
        }

        public void CreateGridFSCollection(string colName)
        {
            throw NotConnected();
        }

        public void GridFSAddFile(string colName, string filePath, bool overWrite)
        {
            throw NotConnected();
        }

        public void GridFSDeleteFile(string colName, string fileName)
        {
            throw NotConnected();
        }

        public void GridFSExportFile(string colName, string dbFileName, string filePathExport)
        {
            throw NotConnected();
        }
    }
}
