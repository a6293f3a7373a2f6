/*
 * Declares an empty provider class with no base type, no fields and a parameterless constructor
 * that does nothing.
 */
using System.Data.SQLite;
using System.Data.Common;

using Cymevio.Database.Objects;
using Cymevio.Database.Base;
using Cymevio.Database.Base.Definition;
using Cymevio.Database.Engine;
using Cymevio.Database.Provider.SQLite;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Engine.Csv;

namespace Cymevio.Database.Provider.SQLite
{
    public class MemorySQLiteProvider
    {
        public MemorySQLiteProvider()
        {
        }
    }
}
