/*
 * Adds nothing to XmlToDataSetReader and reads exactly as the base reader does.
 */
using Cymevio.Database.Logic.Import;

namespace Cymevio.Database.Enterprise.Import
{
    public class XmlToJsonReader : XmlToDataSetReader
    {
        public XmlToJsonReader()
            : base()
        {

        }
    }
}
