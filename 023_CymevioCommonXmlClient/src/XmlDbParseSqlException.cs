using System;

namespace Cymevio.Common.XmlClient
{
    /// <summary>
    /// Thrown when an SQL statement given to the XML client's parsers can't be read.
    /// </summary>
    public class XmlDbParseSqlException : Exception
    {
        public XmlDbParseSqlException(string message)
            : base(message)
        {
        }
    }
}
