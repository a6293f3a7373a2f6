/*
 * Represents a Mongo JavaScript object as base data, with only a parameterless constructor and no
 * members of its own.
 */
namespace Cymevio.Database.Provider.Mongo.Data
{
    using Cymevio.Database.Provider.Data;

    using MongoDB.Bson;

    public class JavaScriptData : DbBaseData
    {
        #region Constructors and Destructors

        public JavaScriptData()
        { }

        #endregion
    }
}
