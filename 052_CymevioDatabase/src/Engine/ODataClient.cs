/*
 * Connects the REST client machinery to an OData service. Opening a connection reads the service's
 * EDMX metadata and turns each entity type it finds into an empty table with typed columns and a
 * primary key. Later queries then fetch rows for an entity set. Open must run first, because it
 * fills connInfo and opens openDataClient, and GetMetaData and GetDataTable rely on both. The
 * metadata is parsed with DataSet.ReadXml, so nested XML elements arrive as separate tables joined
 * by generated *_Id columns, and _LoadTableList walks those joins. Row counts and paged loads
 * build $count, $top and $skip URLs straight from the connection source, while JSON responses go
 * through the inherited GetData and are unwrapped from their value array when one is present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Engine;

internal class ODataClient : RestClient
{
    /// <summary>
    /// Each instance owns its own OData client. Open opens it with the connection credentials, and
    /// only after that can metadata reads and entity queries go through it.
    /// </summary>
    private Database.Base.Logic.OpenDataClient openDataClient = new Database.Base.Logic.OpenDataClient();

    public override Common.XmlClient.ParseSelectSql GetSelectParser()
    {
        return new ODataSelectCommandParser();
    }

    /// <summary>
    /// The order matters: connInfo has to be initialised before openDataClient.Open reads its
    /// source and credentials, and openDataClient has to be open before InitSchema, because
    /// GetMetaData reads the metadata through it. The version set here is a default that
    /// GetMetaData replaces with the version from the metadata document.
    /// </summary>
    public override void Open(string connectionString)
    {
        connInfo = new Objects.Connection.RestConnectionInfo();
        connInfo.Init(connectionString);
        IsWebSource = true;
        DataSource = connInfo.Source;
        DataSourceProductName = "OData";
        DataSourceProductVersion = "2.0";
        ExecuteInMemoryDb = true;
        ExecuteOnTheServer = true;
        openDataClient.Open(connInfo.Source, connInfo.Username, connInfo.Password);
        InitSchema();
    }

    public override int GetRowCountAsLong(string tableName)
    {
        // A schema-qualified name keeps only its second segment, so "NorthwindModel.Products"
        // counts the "Products" entity set. A name without a dot is used as it is.
        var n = tableName.Split('.');
        var tmp = n.Length > 1 ? n[1] : n[0];

        var url = string.Format("{0}/$count", connInfo.Source + tmp.TrimStart('/'));
        var contentType = "application/xml";
        var accept = "application/xml;odata=verbose,text/plain";

        using (var response = Helper.GenericProxies.RestGet(url, contentType, accept, connInfo.Username, connInfo.Password))
        {
            using (var reader = new StreamReader(GetResponseStream(response)))
            {
                // The response body is expected to be a plain integer. Any other text makes
                // int.Parse throw a FormatException.
                return int.Parse(reader.ReadToEnd());
            }
        }
    }

    public virtual Provider.DataDocument LoadData(string tableName, string sqlCmd, int start, int count)
    {
        // start is 1-based, but OData's $skip counts rows to pass over from zero. So start 1 with
        // count 50 gives $top=50&$skip=0, and start 51 gives $skip=50.
        var st = start - 1;
        var url = string.Format("{0}?$top={1}&$skip={2}", connInfo.Source + tableName.TrimStart('/'), count, st);
        var R = new Provider.DataDocument();
        R.SupportsPaging = true;
        R.Name = tableName;
        R.Query = sqlCmd;
        R.Start = start;
        R.Count = count;
        // Hands over to the inherited overload, which builds the returned DataDocument with these
        // paging values and fetches the rows from the URL built above.
        return LoadData(tableName, sqlCmd, url, start, count);
    }

    public override void InitSchema()
    {
        var connString = connInfo.Source;

        if (connInfo.Source.EndsWith("/"))
        {
            connString += "$metadata";
        }
        else
        {
            connString += "/$metadata";
        }

        var contentType = "application/xml";
        var accept = "application/xml";
        GetMetaData(connString, contentType, accept);
        DatabaseName = Path.GetFileNameWithoutExtension(connInfo.Source.TrimEnd('/'));
    }

    private static Type FindType(string fullName)
    {
        // Scans every loaded assembly that is not dynamic and returns the first type whose full
        // name matches exactly, or null. A ReflectionTypeLoadException thrown by GetTypes on any
        // assembly propagates to the caller.
        return (from a in AppDomain.CurrentDomain.GetAssemblies() where !a.IsDynamic from t in a.GetTypes() where t.FullName.Equals(fullName) select t).FirstOrDefault();
    }

    protected void GetMetaData(string url, string contentType, string accept)
    {
        // Relations are cleared before tables because relations reference the tables being
        // removed. Together the two calls discard the previous schema before it is rebuilt.
        TheDataSet.Relations.Clear();
        TheDataSet.Tables.Clear();

        MetaDataSet = new Data.DataSetEx();
        var xml = openDataClient.ReadMetaData();

        // ReadXml infers a relational schema from the EDMX, so elements such as Schema,
        // EntityType, Property and Key become tables linked by generated columns like Schema_Id
        // and EntityType_Id.
        MetaDataSet.ReadXml(new StringReader(xml));

        var et = MetaDataSet.Tables["Edmx"];
        // This overwrites the version set in Open with the Version attribute of the first Edmx
        // row.
        DataSourceProductVersion = et.Rows[0]["Version"].ToString();
        _LoadTableList();
    }

    public override DataTable
        GetDataTable(string tableName, Objects.DataTableEx result, Common.XmlClient.ParseSelectSql sqlo,
            string sql)
    {
        // The parser has to be an ODataSelectCommandParser, which is what GetSelectParser returns.
        // Its ToODataQuery yields the resource path, falling back to the table name, and that is
        // passed to openDataClient together with the table name.
        var sqlString = ((ODataSelectCommandParser)sqlo).ToODataQuery(connInfo.Source);
        return openDataClient.FindEntriesAsDataTable(tableName, sqlString);
    }

    internal override Data.DataSetEx ConvertJsonResult(string schema, string parent, string objectName, string url,
        Stream stream)
    {
        using (StreamReader sr = new StreamReader(stream))
        {
            var json = sr.ReadToEnd();
            var jObject = Newtonsoft.Json.Linq.JObject.Parse(json);
            // OData JSON collections wrap their entries in a "value" array. When that property
            // exists, only the array is converted; otherwise the whole object is treated as a
            // single entity.
            var jObjects = jObject["value"];

            if (jObjects != null)
            {
                var t = jObjects.Value<Newtonsoft.Json.Linq.JArray>();
                return Provider.Converter.JObjectToDataSetConverter.ConvertJArrayToDataSet(json, t, objectName);
            }

            return Provider.Converter.JObjectToDataSetConverter.ConvertJObjectToDataSet(jObject, objectName);
        }
    }

    private static List<MongoDB.Bson.BsonDocument> ToBsonDocumentList(string jsonValue)
    {
        var brr = new List<MongoDB.Bson.BsonDocument>();

        // Deserializes a JSON array into a BsonArray. Elements that are not documents become null
        // entries because of the 'as' cast below.
        foreach (var val in MongoDB.Bson.Serialization.BsonSerializer.Deserialize<MongoDB.Bson.BsonArray>(jsonValue))
        {
            var doc = val as MongoDB.Bson.BsonDocument;
            brr.Add(doc);
        }

        return brr;
    }

    public override void ReadData()
    {
    }

    public override void Save()
    {
    }

    private System.Data.DataTable Read(string objectName, Stream stream)
    {
        var ns = System.Xml.Linq.XNamespace.Get("http://www.w3.org/2005/Atom");
        var m =
            System.Xml.Linq.XNamespace.Get(
                "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata");
        var a = System.Xml.Linq.XNamespace.Get("http://www.w3.org/2005/Atom");
        System.Xml.Linq.XDocument xml = System.Xml.Linq.XDocument.Load(stream);

        foreach (var feedElement in xml.Descendants(ns + "entry"))
        {
            var content = feedElement.Elements("{http://www.w3.org/2005/Atom}content");

            foreach (var properties in content.Descendants("{http://www.w3.org/2005/Atom}properties"))
            {
                properties.Descendants(ns + "properties");
            }

            foreach (var col in content.First().Elements())
            {
            }
        }

        foreach (var feedElement in xml.Descendants(ns + "entry"))
        {
            foreach (var col in feedElement.Element(ns + "content").Elements())
            {
                foreach (var element in col.Elements())
                {
                }
            }
        }

        // Builds a table that has columns only and no rows. Column names are taken from the child
        // elements of the first Atom properties element found.
        var result = new Objects.DataTableEx(objectName);
        var et = xml.Descendants(a + "entry").Elements(a + "content").Elements(m + "properties");

        if (et.FirstOrDefault() == null)
        {
            et = xml.Elements(System.Xml.Linq.XName.Get("{http://www.w3.org/2005/Atom}entry"))
                .Elements(
                    System.Xml.Linq.XName.Get("{http://www.w3.org/2005/Atom}content"))
                .Elements(
                    System.Xml.Linq.XName.Get(
                        "{http://schemas.microsoft.com/ado/2007/08/dataservices/metadata}properties"));
        }

        // This queries the document's root element, so columns are found only when that root is
        // itself an Atom content element. If it is not, the table is returned with no columns.
        var properties2 =
            xml.Elements(
                    System.Xml.Linq.XName.Get("{http://www.w3.org/2005/Atom}content"))
                .Elements(
                    System.Xml.Linq.XName.Get(
                        "{http://schemas.microsoft.com/ado/2007/08/dataservices/metadata}properties"));

        if (properties2.FirstOrDefault() == null)
        {
            return result;
        }

        foreach (var element in properties2.First().Elements())
        {
            // Element local names are decoded before use, and a name that decodes to an existing
            // column is added only once.
            var tmp = DecodeColumnName(element.Name.LocalName);

            if (!result.Columns.Contains(tmp))
            {
                result.Columns.Add(tmp);
            }
        }

        return result;
    }

    internal override Data.DataSetEx ConvertXmlResult(string objectName, Stream stream)
    {
        var ds = new Data.DataSetEx();
        ds.ReadXml(stream);
        return ds;
    }

    private static Type GetColumnType(System.Xml.Linq.XElement propElement)
    {
        var type = "";

        // Takes the first attribute whose local name is "type", in any namespace.
        foreach (var attribute in propElement.Attributes())
        {
            if (attribute.Name.LocalName == "type")
            {
                type = attribute.Value;
                break;
            }
        }

        // String is the default for a missing type attribute and for any value the switch does not
        // list.
        var columnType = typeof(string);

        if (type != string.Empty)
        {
            // The comparison is exact and case-sensitive against the whole attribute value.
            // "Int32" maps to int, but "Edm.Int32" or "Boolean" fall through to string.
            switch (type)
            {
                case "Int16":
                    columnType = typeof(short);
                    break;

                case "Int32":
                    columnType = typeof(int);
                    break;

                case "Double":
                    columnType = typeof(double);
                    break;

                case "Decimal":
                    columnType = typeof(decimal);
                    break;

                case "DateTime":
                    columnType = typeof(DateTime);
                    break;

                case "DateTimeOffset":
                    columnType = typeof(DateTimeOffset);
                    break;

                case "Long":
                    columnType = typeof(long);
                    break;

                case "Float":
                    columnType = typeof(float);
                    break;

                case "Image":
                    columnType = typeof(Image);
                    break;

                case "byte[]":
                    columnType = typeof(byte[]);
                    break;

                case "boolean":
                    columnType = typeof(bool);
                    break;
            }
        }

        return columnType;
    }

    public object ConvertData(DataColumn col, object value)
    {
        // Null, DBNull and values whose text is empty all become DBNull, so the column never
        // receives an empty string from this method.
        if (value == null || value == DBNull.Value)
        {
            return DBNull.Value;
        }

        var tmp = value.ToString();

        if (string.IsNullOrEmpty(tmp))
        {
            return DBNull.Value;
        }

        // String columns get the original object back, not its ToString text.
        if (col.DataType == typeof(string))
        {
            return value;
        }

        if (col.DataType == typeof(int))
        {
            return int.Parse(tmp);
        }

        if (col.DataType == typeof(long))
        {
            return long.Parse(tmp);
        }

        if (col.DataType == typeof(double))
        {
            // Double uses the invariant culture, while int and long above use the current
            // culture's default parse.
            return double.Parse(tmp, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (col.DataType == typeof(decimal))
        {
            decimal j;

            // Decimal is tried with the invariant culture first and with the current culture only
            // if that throws. A failure in the second attempt propagates.
            try
            {
                j = decimal.Parse(tmp, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                j = decimal.Parse(tmp);
            }

            return j;
        }

        // Byte arrays are expected as Base64 text.
        if (col.DataType == typeof(byte[]))
        {
            return Convert.FromBase64String(tmp);
        }

        if (col.DataType == typeof(DateTime))
        {
            return DateTime.Parse(tmp);
        }

        if (col.DataType == typeof(DateTimeOffset))
        {
            return DateTimeOffset.Parse(tmp);
        }

        // Column types with no branch here, such as short, float, bool or Image, receive the value
        // unchanged.
        return value;
    }

    /// <summary>
    /// Walks the inferred metadata tables from DataServices through Schema and EntityType, joining
    /// them on their *_Id columns. It adds one DataTableEx per entity type to TheDataSet, in the
    /// schema's namespace.
    /// </summary>
    internal void _LoadTableList()
    {
        var DS = MetaDataSet;

        var entityTypeDataTable = DS.Tables["EntityType"];
        var dataServices = DS.Tables["DataServices"];
        var entitySetTable = DS.Tables["EntitySet"];

        var schemaTable = DS.Tables["Schema"];

        foreach (var o in dataServices.Rows)
        {
            var odsId = ((DataRow)o)["DataServices_Id"].ToString();

            foreach (DataRow schemaRow in schemaTable.Rows)
            {
                var schemaId = schemaRow["Schema_Id"].ToString();
                var dsId = schemaRow["DataServices_Id"].ToString();

                if (odsId != dsId)
                {
                    continue;
                }

                var Namespace = schemaRow["Namespace"].ToString();

                foreach (DataRow entityTypeRow in entityTypeDataTable.Rows)
                {
                    if (entityTypeRow["Schema_Id"].ToString() != schemaId)
                    {
                        continue;
                    }

                    var name = entityTypeRow["Name"].ToString();
                    var qualifiedName = Namespace + "." + name;

                    // If an entity set declares this type, the table takes the set's name. For
                    // example, type "Product" in namespace "NorthwindModel", exposed by a set
                    // "Products" with EntityType "NorthwindModel.Product", becomes table
                    // "Products" with qualified name "NorthwindModel.Products". The first matching
                    // set wins.
                    foreach (DataRow entirySetRow in entitySetTable.Rows)
                    {
                        var entityType = entirySetRow["EntityType"].ToString();

                        if (entityType != qualifiedName)
                        {
                            continue;
                        }

                        name = entirySetRow["Name"].ToString();
                        qualifiedName = Namespace + "." + name;
                        break;
                    }

                    var entityTypeId = entityTypeRow["EntityType_Id"].ToString();
                    var dt = new Objects.DataTableEx(name, Namespace);
                    dt.QualifiedTableName = qualifiedName;
                    TheDataSet.Tables.Add(dt);

                    foreach (DataRow propertyRow in DS.Tables["Property"].Rows)
                    {
                        if (propertyRow["EntityType_Id"].ToString() != entityTypeId)
                        {
                            continue;
                        }

                        var propName = propertyRow["Name"].ToString();
                        var propType = propertyRow["Type"].ToString();
                        var propNullable = propertyRow["Nullable"].ToString();
                        // A missing Nullable attribute reads as an empty string and makes the
                        // column non-nullable. Any value other than true or false makes bool.Parse
                        // throw.
                        var propertyNullable = propNullable != string.Empty ? bool.Parse(propNullable) : false;

                        // Column types come from BaseSchemaBuilder's own mapping, not from this
                        // class's GetColumnType.
                        var type = OData.BaseSchemaBuilder.GetColumnType(propType);
                        var col = new Objects.DataColumnEx(propName, type);
                        col.AllowDBNull = propertyNullable;
                        dt.Columns.Add(col);

                        var primitiveKeys = new List<DataColumn>();
                        var keyDataTable = DS.Tables["Key"];
                        var propertyRef = DS.Tables["PropertyRef"];

                        // The key list is rebuilt after every property is added. Key names whose
                        // columns are not added yet are skipped because dt.Columns returns null
                        // for them, so the primary key is complete only after the entity type's
                        // last property.
                        foreach (DataRow keyRow in keyDataTable.Rows)
                        {
                            var entityTypeId2 = keyRow["EntityType_Id"].ToString();

                            if (entityTypeId2 != entityTypeId)
                            {
                                continue;
                            }

                            var keyId = keyRow["Key_Id"].ToString();

                            foreach (var x in propertyRef.Rows)
                            {
                                var keyRef = ((DataRow)x)["Key_Id"].ToString();

                                if (keyRef != keyId)
                                {
                                    continue;
                                }

                                var keyColumn = dt.Columns[((DataRow)x)["Name"].ToString()];

                                if (keyColumn != null)
                                {
                                    primitiveKeys.Add(keyColumn);
                                }
                            }
                        }

                        dt.PrimaryKey = primitiveKeys.ToArray();
                    }

                    var navigate = DS.Tables["NavigationProperty"];

                    if (navigate != null)
                    {
                        foreach (DataRow navigateProperty in navigate.Rows)
                        {
                            if (navigateProperty["EntityType_Id"].ToString() != entityTypeId)
                            {
                                continue;
                            }

                            var pk = navigateProperty["Name"].ToString();

                            if (navigateProperty.Table.Columns.Contains("Type"))
                            {
                                var qq = navigateProperty["Type"].ToString();
                            }
                        }
                    }
                }
            }
        }

        // Exceptions from relation building are discarded, so a failure there still leaves the
        // tables, columns and keys loaded above in place.
        try
        {
            BuildRelations(DS);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Walks the same metadata hierarchy as _LoadTableList and matches each navigation property to
    /// ReferentialConstraint rows by NavigationProperty_Id, resolving source and target property
    /// names and entity set names into local values. It throws if the metadata has no
    /// NavigationProperty table, and _LoadTableList absorbs that.
    /// </summary>
    private void BuildRelations(System.Data.DataSet ds)
    {
        var entityTypeDataTable = ds.Tables["EntityType"];
        var dataServices = ds.Tables["DataServices"];
        var entitySetTable = ds.Tables["EntitySet"];

        var schemaTable = ds.Tables["Schema"];

        foreach (var o in dataServices.Rows)
        {
            var odsId = ((DataRow)o)["DataServices_Id"].ToString();

            foreach (DataRow schemaRow in schemaTable.Rows)
            {
                var schemaId = schemaRow["Schema_Id"].ToString();
                var dsId = schemaRow["DataServices_Id"].ToString();

                if (odsId != dsId)
                {
                    continue;
                }

                var Namespace = schemaRow["Namespace"].ToString();

                foreach (DataRow entityTypeRow in entityTypeDataTable.Rows)
                {
                    var name = entityTypeRow["Name"].ToString();
                    var qualifiedName = Namespace + "." + name;

                    var entityTypeId = entityTypeRow["EntityType_Id"].ToString();

                    var navigate = ds.Tables["NavigationProperty"];
                    var referenceConstraint = ds.Tables["ReferentialConstraint"];

                    foreach (DataRow navigateProperty in navigate.Rows)
                    {
                        if (navigateProperty["EntityType_Id"].ToString() != entityTypeId)
                        {
                            continue;
                        }

                        if (!navigate.Columns.Contains("NavigationProperty_Id"))
                        {
                            continue;
                        }

                        if (referenceConstraint == null)
                        {
                            continue;
                        }

                        foreach (DataRow refRow in referenceConstraint.Rows)
                        {
                            if (navigateProperty["NavigationProperty_Id"] == null)
                            {
                                continue;
                            }

                            var refId = refRow["NavigationProperty_Id"].ToString();
                            var navId = navigateProperty["NavigationProperty_Id"].ToString();

                            if (refId != navId)
                            {
                                continue;
                            }

                            var sourceColumn = refRow["Property"].ToString();
                            var targetColumn = refRow["ReferencedProperty"].ToString();

                            var navigationName = navigateProperty["Name"].ToString();
                            var primaryType = navigateProperty["Type"].ToString();

                            foreach (DataRow entirySetRow in entitySetTable.Rows)
                            {
                                var entityType = entirySetRow["EntityType"].ToString();

                                // A constraint's target type is renamed to the entity set that
                                // exposes it, qualified by the current schema's namespace.
                                if (entityType == primaryType)
                                {
                                    navigationName = entirySetRow["Name"].ToString();
                                    primaryType = Namespace + "." + navigationName;
                                    continue;
                                }

                                if (entityType != qualifiedName)
                                {
                                    continue;
                                }

                                name = entirySetRow["Name"].ToString();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns TheDataSet's "Function" table, or null when TheDataSet has no table with that name.
    /// </summary>
    private DataTable GetFunctions()
    {
        var DS = TheDataSet;
        var functionDataTable = DS.Tables["Function"];

        return functionDataTable;
    }
}
