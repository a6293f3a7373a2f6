/*
 * Marks a file entry as a SQL script without adding any members to FileData.
 */
using System;
using System.Xml.Serialization;
using Cymevio.Framework.Data;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Main.Data.Project.SQL
{
    [Serializable()]
    public class SQLFileData : FileData
    {
        public SQLFileData()
        {
        }
    }
}
