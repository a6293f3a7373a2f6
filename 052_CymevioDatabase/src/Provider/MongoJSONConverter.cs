/*
 * Converts between entity objects, JSON text and BsonDocument, and splits Mongo-style query text
 * into pieces. Entities are serialized with Newtonsoft JSON, parsed into a JObject and passed with
 * a target BsonDocument to ParseJson. Reading goes the other way, deserializing a document's
 * string form into the entity type. The query helpers cut query text into top-level brace groups
 * and a single clause into a key and a value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Convert entities to JSON and back, as well as converting simple strings to BsonDocument
    /// </summary>
    public partial class MongoJSONConverter
    {
        /// <summary>
        /// Reads the document through its ToString() text rather than a BSON reader; a null
        /// document gives null, the default of a class type.
        /// </summary>
        public T ObjectFrom<T>(MongoDB.Bson.BsonDocument document) where T : class, IMongoEntity
        {
            if (document == null)
                return default(T);

            return JsonConvert.DeserializeObject<T>(document.ToString());
        }

        public BsonDocument ParseJSONText(string json)
        {
            return ParseJSONText(new BsonDocument(), json);
        }

        /// <summary>
        /// Takes the same path as ParseJSONText, into a new empty document, with no query-specific
        /// handling.
        /// </summary>
        public BsonDocument ParseJSONQueryText(string json)
        {
            return ParseJSONText(new BsonDocument(), json);
        }

        public BsonDocument ParseJSONText<T>(T item) where T : class, IMongoEntity
        {
            return this.ParseJSONText<T>(new BsonDocument(), item);
        }

        /// <summary>
        /// A null item returns the given document unchanged; otherwise the item is serialized
        /// without indentation and that JSON is parsed into the same document.
        /// </summary>
        public BsonDocument ParseJSONText<T>(BsonDocument BsonDocument, T item) where T : class, IMongoEntity
        {
            if (item == null)
                return BsonDocument;

            string json = JsonConvert.SerializeObject(item, Newtonsoft.Json.Formatting.None);

            return ParseJSONText(BsonDocument, json);
        }

        /// <summary>
        /// JObject.Parse throws when the text is not a single JSON object, for example an array or
        /// malformed text.
        /// </summary>
        private BsonDocument ParseJSONText(BsonDocument BsonDocument, string json)
        {
            // Get properties of the object
            JObject obj = JObject.Parse(json);

            return ParseJson(obj, BsonDocument);
        }

        /// <summary>
        /// Returns each top-level {...} group in order; text outside the braces is dropped, so
        /// "{a:1} {b:{c:2}}" gives "{a:1}" and "{b:{c:2}}".
        /// </summary>
        private List<string> ParseMongoQuery(string query)
        {
            query = query.Trim();

            List<string> splited = new List<string>();

            char[] inputarr = query.ToCharArray();

            // brackins counts the open braces not yet closed; index and startind are 1-based
            // positions.
            int brackins = 0;
            int index = 0;
            int startind = 0;
            bool brStarted = false;

            foreach (char ch in inputarr)
            {
                index = index + 1;

                if (ch.CompareTo('{') == 0)
                {
                    if (!brStarted)
                    {
                        startind = index;
                    }
                    brStarted = true;
                    brackins = brackins + 1;
                }
                else if (ch.CompareTo('}') == 0)
                {
                    brackins = brackins - 1;
                }

                //If bracket starts at '{' and Bracket Counter = 0 then the bracket is closed

                if (brStarted && brackins == 0)
                {
                    // Spans from the opening brace to the current closing brace inclusive: for
                    // "{a:1}", startind is 1 and index is 5, giving Substring(0, 5).
                    string obj = query.Substring(startind - 1, index - (startind - 1)).Trim();
                    splited.Add(obj);
                    brStarted = false;
                }
            }
            return splited;
        }

        public enum Optype
        {
            NotEqual,
            In,
            NotIn,
            GreaterThan,
            LessThan,
            GreaterThanOrEqual,
            LessThanOrEqual,
            All,
            Where,
            Mod,
            Exists,
            Type,
            Slice,
            None
        }

        /// <summary>
        /// Splits on each colon and keeps the first two parts, so "{'age':'30'}" gives "age" and
        /// "30".
        /// </summary>
        private string[] GetKeyAndValue(string whereClause)
        {
            string[] retvals = new string[2];
            retvals[0] = "";

            // An empty clause returns key "" with a null value.
            if (whereClause.Length == 0)
                return retvals;

            whereClause = whereClause.TrimStart(new char[] { '{' });

            whereClause = whereClause.TrimEnd(new char[] { '}' });

            string[] pars = whereClause.Split(new char[] { ':' });

            string val = pars[1].TrimStart(new char[] { '\'' }).TrimEnd(new char[] { '\'' }).Trim();
            string col = pars[0].TrimStart(new char[] { '\'' }).TrimEnd(new char[] { '\'' }).Trim();

            retvals[0] = col;
            retvals[1] = val;

            return retvals;
        }
        private const string oidKeyName = "_id";
    }
}
