/*
 * Declares the contract for a query engine bound to a database provider through SetProvider; it
 * runs, cancels, formats and parses query text and reports results through OnQueryResult.
 */
using System.Collections.Generic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Language.Framework;

namespace Cymevio.Database.Query.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    public interface IQueryScriptEngine
    {
        Language EditorType { get;}
        string Extension { get; }
        string Filter { get; }

        void SetProvider(DatabaseProvider provider);

        void ExecuteQuery(string sqlQuery);

        void Cancel();

        void Dispose();

        string FormatQuery(string str);

        event BaseQueryEngine.QueryResult<BaseQueryInfo> OnQueryResult;
        /// <summary>
        /// Returns a list of BaseQueryInfo for the given text, the same item type the OnQueryResult
        /// event carries.
        /// </summary>
        List<BaseQueryInfo> ParseQuery(string text);
    }
}
