/*
 * Event-raising list of SQL file entries, written to XML under a root element named SQLFiles.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data.Project.SQL
{
    [Serializable]
    [XmlRootAttribute(ElementName = "SQLFiles", IsNullable = false)]
    public class SQLFileCollection : BaseCollection<SQLFileData>
    {
    }
}
