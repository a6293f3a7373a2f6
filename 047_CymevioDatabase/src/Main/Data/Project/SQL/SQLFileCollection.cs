/*
 * Types the notifying collection for SQL files; XmlRoot names the element SQLFiles when the
 * collection is serialized on its own.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data.Project.SQL
{
    [Serializable()]
    [XmlRoot(ElementName = "SQLFiles", IsNullable = false)]
    public class SQLFileCollection : BaseCollection<SQLFileData>
    {
        public SQLFileCollection()
        {
        }
    }
}
