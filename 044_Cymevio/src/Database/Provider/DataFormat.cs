using System;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Table is 0, so HasFlag(Table) is true for every value; test with ==.
    /// </summary>
    [System.Flags]
    public enum DataFormat
    : short
    {
        /// <summary>
        /// Binds the columns of a relational database to a flat, table transaltion
        /// </summary>
        Table = 0,

        /// <summary>
        /// Tree bindings are closer to document and deeply nested object
        /// databases. Each unit of Resultsets is a separate hierarchical object structure
        /// Its views can be ought of as incoming branches that can be expanded or collapsed
        /// </summary>
        Json = 1,

        /// <summary>
        /// Derecated -- Please use Json
        /// </summary>
        [Obsolete("Use Json")]
        Tree = 2,
        /// <summary>
        /// Aliases share values: JObject is JsonClass (4), JSON is Json (1), DataTable is Table
        /// (0).
        /// </summary>
        JsonClass = 4, JObject = JsonClass, JSON = Json, DataTable = Table
    }
}
