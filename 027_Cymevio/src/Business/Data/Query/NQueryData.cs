/*
 * Holds a query's text, works out from the file name or the text whether it is SQL or JSON, and
 * writes itself out as XML. LoadQuery and GetQuery both set QueryType, so the later call wins, and
 * GetExtension maps that type back to an extension. FullPath is not serialized, so a loaded item
 * has no path until one is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Framework.Data;
using Cymevio.Common.Serialization;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Data.Query
{
    [Serializable]
    [XmlInclude(typeof(BaseProjectItem))]
    [XmlInclude(typeof(NQueryData))]
    public class NQueryData : BaseProjectItem
    {
        /// <summary>
        /// Starts as None, so GetExtension throws until a load or GetQuery sets SQL or JSON.
        /// </summary>
        private NQueryType _queryType = NQueryType.None;

        
        public const string SQlQueryExt = ".sql";
        public const string JSONQueryExt = ".json";

        [Category("General"), ReadOnly(true), XmlIgnore]
        public string FullPath
        {
            get
            {
                return this.fileFullPath;
            }
            set
            {
                this.fileFullPath = value;
            } 
        }

        
        public NQueryType QueryType
        {
            get
            {
                return this._queryType;
            }
            set
            {
                this._queryType = value;
            }
        }

        public void LoadQuery(Stream queryStrean, string queryName)
        {
            Name = queryName;

            // The check ignores case, so "a.SQL" gives SQL; a name with neither extension leaves
            // QueryType as it was.
            if (Name.EndsWith(SQlQueryExt, StringComparison.OrdinalIgnoreCase))
            {
                QueryType = NQueryType.SQL;
            }
            else if (Name.EndsWith(JSONQueryExt, StringComparison.OrdinalIgnoreCase))
            {
                QueryType = NQueryType.JSON;
            }
            

            // Disposing the reader also closes queryStrean, so the caller cannot read from it
            // afterwards.
            using (StreamReader sr = new StreamReader(queryStrean, Encoding.UTF8))
            {
                Definition = sr.ReadToEnd();
            }
        }

        public void Save()
        {
            this.Save(this.FullPath);
        }

        public void Save(string filePath)
        {
            // Deleting first means no earlier file remains; File.Delete does nothing when the file
            // is absent, but the empty default FullPath is rejected.
            File.Delete(filePath);
            SerializationUtility.SerializeXml<NQueryData>(this, filePath);
        }

        public void Save(Stream stream)
        {
            SerializationUtility.SerializeXml<NQueryData>(this, stream);
        }

        public string GetExtension()
        {
            return this.GetExtension(this);
        }

        public string GetExtension(NQueryData qdata)
        {
            // Only SQL and JSON map to an extension; None and every script type throw.
            switch (this.QueryType)
            {
                case NQueryType.SQL:
                    return SQlQueryExt;
                case NQueryType.JSON:
                    return JSONQueryExt;
                default:
                    throw new Exception("Query extension fails.");
            }
        }

        public string GetQuery()
        {
            // Text starting with "db." or "select", in any case, sets the type; other non-empty
            // text keeps the current type.
            if (this.Definition.StartsWith("db.", StringComparison.OrdinalIgnoreCase))
            {
                this.QueryType = NQueryType.JSON;
            }
            else if (this.Definition.StartsWith("select", StringComparison.OrdinalIgnoreCase))
            {
                this.QueryType = NQueryType.SQL;
            }
            else if (this.Definition == string.Empty && this.Provider != null && this.Provider.ProviderType == ProviderType.MongoDB)
            {
                // An empty MongoDB query becomes a find over the whole collection, e.g.
                // QualifiedName "Orders" gives "db.Orders.find({})".
                this.QueryType = NQueryType.JSON;
                this.Definition = "db." + this.QualifiedName + ".find({})";
            }
            else if (this.Definition == string.Empty)
            {
                // Any other empty definition becomes "select * from Orders" for "Orders"; the text
                // is stored, so later calls take the prefix branches.
                this.QueryType = NQueryType.SQL;
                this.Definition = "select * from " + this.QualifiedName;
            }

            return this.Definition;
        }

        private string fileFullPath = string.Empty;
        private List<BaseQueryInfo> _Queries = new List<BaseQueryInfo>();
        
        public List<BaseQueryInfo> Queries
        {
            get
            {
                return this._Queries;
            }
            set
            {
                this._Queries = value;
            }
        }
    }
}
