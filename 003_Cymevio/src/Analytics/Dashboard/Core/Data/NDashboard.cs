/*
 * Root of a saved dashboard. It is a BaseDComponent that adds a name, title, logo path and
 * description, and it owns the list of items. Save writes the whole object graph as XML. Load
 * reads it back, then records the source path in FilePath, which is not itself serialized.
 */
using System;
using Cymevio.Dashboard.Core;
using System.Xml.Serialization;
using Cymevio.Common.Serialization;
using Cymevio.Common.Collection;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class NDashboard :  BaseDComponent 
    {
        string name = string.Empty;
        string title = string.Empty;
        string logoPath = string.Empty;

        string description = string.Empty;

        string filePath = string.Empty;

        ComponentCollection items = new ComponentCollection();
            
        public NDashboard()
        {
        }

        public string        Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Hides the base Title with a separate field. Code holding the dashboard as a
        /// BaseDComponent therefore reads and writes the base value instead.
        /// </summary>
        public new string        Title
        {
            get { return title; }
            set { title = value; }
        }

        public string        LogoPath
        {
            get { return logoPath; }
            set { logoPath = value; }
        }

        public string        Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlIgnore]
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// Each listed subtype is written as its own element, so items keep their runtime type on
        /// Load. A new item subclass needs a matching entry here before XmlSerializer will accept
        /// it.
        /// </summary>
        [XmlElement(Type = typeof(ChartDComponent)),
        XmlElement(Type = typeof(ReportDComponent)),
        XmlElement(Type = typeof(ImageDComponent)),
        XmlElement(Type = typeof(TextDComponent)),
        XmlElement(Type = typeof(ParameterDComponent)),
        XmlElement(Type = typeof(BaseDComponent)),
        XmlElement(Type = typeof(SearchDComponent)),
        XmlElement(Type = typeof(WebDComponent)),
        XmlElement(Type = typeof(QueryDComponent))]
        public ComponentCollection Items
        {
            get { return items; }
            set { items = value; }
        }

        public void Save(string filePath)
        {
            SerializationUtility.SerializeXml<NDashboard>(this, filePath);
        }

        public static NDashboard Load(string filePath)
        {
            NDashboard dashBoard = SerializationUtility.DeserializeXml<NDashboard>(filePath);
            dashBoard.FilePath = filePath;
            return dashBoard;
        }

    }
    
}
