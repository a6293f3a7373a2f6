/*
 * Builds MongoDB shell query text from settable parts: a collection name, a query, a second find
 * argument, a sort, a raw chained call, a limit and a skip. ConvertToQuery joins them in a fixed
 * order and returns both the whole chained string and its separate call pieces. ToString and
 * ToJsonQuery return the whole string, and ToStringList returns the pieces. Each call rebuilds the
 * text from the current property values.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;

namespace Cymevio.Database.Shared.Mongo
{
    [Serializable]
    public class MongoDBQueryDefinition
    {
        #region Fields

        /// <summary>
        /// An empty string leaves its part out of the query. FieldsExpression, SortExpression and
        /// JsWhereExpression must not be set to null, because ConvertToQuery reads their Length.
        /// </summary>
        private string collectionName = string.Empty;
        private string filterExpression = string.Empty;
        private string jsWhereExpression = string.Empty;
        private string queryExpression = string.Empty;
        private string sortExpression = string.Empty;

        #endregion

        #region Constructors

        public MongoDBQueryDefinition()
        {
            Skip = 0;
            Limit = 0;
        }

        #endregion

        #region MongoQueryDefintion - Part

        public string CollectionName
        {
            get => collectionName;
            set => collectionName = value;
        }

        public string QueryExpression
        {
            get => queryExpression;
            set => queryExpression = value;
        }

        public string FieldsExpression
        {
            get => filterExpression;
            set => filterExpression = value;
        }

        public string SortExpression
        {
            get => sortExpression;
            set => sortExpression = value;
        }

        public string JsWhereExpression
        {
            get => jsWhereExpression;
            set => jsWhereExpression = value;
        }

        /// <summary>
        /// A value of zero or less leaves the limit out of the query, and the same holds for Skip.
        /// </summary>
        public int Limit { get; set; }

        public int Skip { get; set; }

        public override string ToString() => ConvertToQuery()[0].ToString();

        /// <summary>
        /// Item 0 is the whole string and item 1 a List&lt;string&gt; of the pieces. For example,
        /// collection "users", query "{a:1}" and Limit 5 give "db.users.find({a:1}).limit(5)", with
        /// the pieces "db.users.find({a:1})" and "limit(5)".
        /// </summary>
        public List<object> ConvertToQuery()
        {
            var ret = new List<object>();
            var compounds = new List<string>();
            var sb = new System.Text.StringBuilder();
            sb.AppendFormat("db.{0}.find({1}", CollectionName, queryExpression);
            if (filterExpression.Length > 0) sb.Append("," + filterExpression);
            sb.Append(")");
            // The find piece is stored before the optional calls, so the pieces keep the chain
            // order: find, sort, where, limit, skip.
            compounds.Add(sb.ToString());
            if (sortExpression.Length > 0)
            {
                sb.Append(".sort(" + sortExpression + ")");
                compounds.Add("sort(" + sortExpression + ")");
            }

            if (jsWhereExpression.Length > 0)
            {
                // The text is added as given after a dot, so it must already be a complete method
                // call.
                sb.Append("." + jsWhereExpression);
                compounds.Add(jsWhereExpression);
            }

            if (Limit > 0)
            {
                sb.Append(".limit(" + Limit.ToString() + ")");
                compounds.Add("limit(" + Limit.ToString() + ")");
            }

            if (Skip > 0)
            {
                sb.Append(".skip(" + Skip.ToString() + ")");
                compounds.Add("skip(" + Skip.ToString() + ")");
            }

            ret.Add(sb.ToString());
            ret.Add(compounds);
            return ret;
        }

        /// <summary>
        /// Item 1 is a List&lt;string&gt;, so this cast returns the pieces rather than null.
        /// </summary>
        [Obsolete]
        public List<string> ToStringList() => ConvertToQuery()[1] as List<string>;

        public string ToJsonQuery() => (string)ConvertToQuery()[0];

        #endregion
    }
}
