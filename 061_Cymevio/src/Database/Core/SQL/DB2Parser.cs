/*
 * Uses SqlParser's statement splitting and classification for DB2 unchanged, with no overrides.
 */
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class DB2Parser:SqlParser
    {

    }
}
