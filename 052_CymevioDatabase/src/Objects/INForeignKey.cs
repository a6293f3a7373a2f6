/*
 * Declares a generic change-event delegate, MongoDB command categories, script languages, and a
 * mutable struct pairing a command name with its Paramers text. The enums number from zero, so
 * their defaults are Collection and SQL.
 */
namespace Cymevio.Database.Objects{
    using DataServicesViewer;
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Database.Provider.Mongo.Data;
    using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;

    public delegate void ChangedEventHandler<T>(object sender, BaseCollectionEventArgs<T> cea);

    public enum MongoDbCommandType
    {
        Collection = 0,
        DBase = 1,
        Replication = 2,
        Sharding = 3,
        Server = 4,
        Eval = 5,
        MapReduce = 6,
        GridFs = 7,
    }

    public enum ScriptType
    {
        SQL = 0,
        JSON = 1,
        Python = 2,
        CSharp = 3,
        VBNet = 4,
        FSharp = 5,
    }

    public struct SubCommand
    {
        public string CommandName;
        public string Paramers;
    }
}
