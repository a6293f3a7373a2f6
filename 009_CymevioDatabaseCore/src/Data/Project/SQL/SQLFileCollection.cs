/*
 * Gives the SQL file list, along with the add and remove events it inherits, the XML root element
 * name "SQLFiles".
 */
using System;
using System.Xml.Serialization;
using Cymevio.Database.Core.Data.Base;

namespace Cymevio.Database.Core.Data.Project.SQL
{
    [System.Serializable, System.Xml.Serialization.XmlRoot(ElementName = "SQLFiles", IsNullable = false)]
    public class SQLFileCollection : BaseCollection<SQLFileData>
    {       
        public SQLFileCollection()
        {         
        }
    }
}
