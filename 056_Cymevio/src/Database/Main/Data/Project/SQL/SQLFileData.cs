/*
 * FileData subtype with no members, giving SQL script files a distinct type.
 */
using System;
using Cymevio.Framework.Data;

namespace Cymevio.Database.Main.Data.Project.SQL
{
    [Serializable]
    public class SQLFileData : FileData
    {
    }
}
