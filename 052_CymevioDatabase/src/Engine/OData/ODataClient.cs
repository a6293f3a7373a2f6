/*
 * Builds an ADO.NET DataSet schema from an OData CSDL metadata document. InitSchema finds each
 * Schema element, and for each one InitTables creates one empty DataTableEx per EntityType.
 * Columns come from Property elements, foreign-key markings from NavigationProperty constraints
 * and the primary key from Key. InitTables then wires DataRelations between the tables, after
 * which InitEntityNames renames tables to their EntitySet names. Tables are first named
 * "Namespace.TypeName", and lookups by EntityType and navigation Type attributes match only that
 * qualified form, so renaming has to follow relation building. Every element search goes through
 * GetNodeRecursive.
 */
namespace Cymevio.Database.Engine.OData {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Objects;
    using Objects.Connection.Db;

    public class BaseSchemaBuilder {
        /// <summary>
        /// Returns the direct children whose qualified Name equals nodeName; only when there are
        /// none does it descend, collecting matches from each child the same way. The search
        /// therefore stops at the shallowest level that has a match under each branch: for an
        /// EntityContainer holding EntitySet elements, those are returned and nothing below them is
        /// searched. An empty list means no match at any depth.
        /// </summary>
        public List<XmlNode> GetNodeRecursive(XmlNode node, string nodeName) {

            List<XmlNode> nodes = new List<XmlNode>();
            foreach (XmlNode n in node.ChildNodes) {
                if (n.Name == nodeName) {
                    nodes.Add(n);
                }
            }
            if (nodes.Count == 0) {
                foreach (XmlNode n in node.ChildNodes) {
                    var subNodes = GetNodeRecursive(n, nodeName);
                    nodes.AddRange(subNodes.ToArray());
                }
            }
            return nodes;
        }

        /// <summary>
        /// A schema's tables are created before InitEntityNames looks them up by type name;
        /// swapping the two calls would rename nothing. Each Schema element needs a Namespace
        /// attribute.
        /// </summary>
        public virtual void InitSchema(XmlDocument xmldoc, DataSet theDataSet) {
            var schemaNode = GetNodeRecursive(xmldoc.DocumentElement, "Schema");
            foreach (var node in schemaNode) {
                var schemaName = node.Attributes["Namespace"].Value;
                InitTables(schemaName, node, theDataSet);
                InitEntityNames(schemaName, node, theDataSet);
            }
        }

        /// <summary>
        /// Renames each table matched by an EntitySet's EntityType value to the EntitySet Name. For
        /// example, EntityType "NS.Product" with Name "Products" turns table "NS.Product" into
        /// "Products". EntitySets that match no table are skipped.
        /// </summary>
        public  void InitEntityNames(string schemaName, XmlNode schemaNode, DataSet theDataSet) {
            // Find All EntitySets
            var entityContainer = GetNodeRecursive(schemaNode, "EntityContainer");
            foreach (var n in entityContainer) {
                var entitySets = GetNodeRecursive(n, "EntitySet");
                foreach (var e in entitySets) {
                    var name = e.Attributes["Name"].Value;
                    var entitytype = e.Attributes["EntityType"].Value;
                    var dt=theDataSet.Tables[entitytype];
                    if (dt != null) {
                        dt.TableName = name;
                    }
                }
            }
        }

        public void InitTables(string schemaName, XmlNode schemaNode, DataSet theDataSet) {
            // Find all the Entity Types...
            var etypesO = GetNodeRecursive(schemaNode, "EntityType");
            // To be sure, add entities into a new List
            List<XmlNode> etypes = new List<XmlNode>(etypesO);
            //get table metadata
            foreach (var etype in etypes) {
                InitTable(schemaName, etype, theDataSet);
            }
            // Create FK relations...
            foreach (DataTableEx dt in theDataSet.Tables) {
                // Walks every table now in the set, including tables from earlier Schema elements,
                // and every column that CreateNavigations marked; the cast assumes each table is a
                // DataTableEx.
                foreach (DataColumnEx aCol in dt.ForeignKey) {
                    string relationName = "";
                    // Any exception, such as a missing parent column or a duplicate relation name,
                    // is caught, and only that one relation is skipped.
                    try {
                        var parentTable = (DataTableEx)theDataSet.Tables[aCol.ParentTableName];
                        if (parentTable == null) {
                            // Don't throw an exception, we will have a stripped Schema Set ( say with only few tables).
                            continue;
                        }
                        var parentColumn = parentTable.Columns[aCol.ParentColumnName];
                        // The child column takes the parent's type because a DataRelation needs
                        // both columns to have the same type; the tables are still empty, so the
                        // change is allowed.
                        aCol.DataType = parentColumn.DataType;
                        // Example: table "NS.Product", column CategoryID, parent table
                        // "NS.Category" and column ID give "NS.Product_CategoryID_NS.Category_ID",
                        // using the column's string form.
                        relationName = relationName + dt.TableName + "_" + aCol + "_" + parentTable.TableName + "_" + parentColumn.ColumnName;
                        theDataSet.Relations.Add(relationName, parentColumn, aCol);
                    }
                    catch (Exception) {
                        // Possible to get a "Loops not allowed" exception when adding the relations here.
                    }
                }
            }
        }

        /// <summary>
        /// The table keeps its EntityType node in Tag. Columns must exist before navigations mark
        /// them and before key lookup. BeginInit and EndInit bracket the whole build, and the table
        /// joins the set only at the end.
        /// </summary>
        public void InitTable(string schemaName, XmlNode schemaNode, DataSet theDataSet) {
            // Get Names of all the Props and navigation

            var name = schemaNode.Attributes["Name"].Value;
            var table = new DataTableEx(schemaName + "." + name);
            table.Tag = schemaNode;
            table.Schema = schemaName;
            table.BeginInit();
            CreateColumns(schemaNode, name, table);
            CreateNavigations(schemaNode, name, theDataSet, table);
            InitKeyColumns(schemaNode, table);
            table.EndInit();
            theDataSet.Tables.Add(table);
        }

        /// <summary>
        /// Adds one column per Property that has a Type attribute; a Property without Type is
        /// skipped. Nullable defaults to true when absent; bool.Parse accepts "true" or "false" in
        /// any case and throws on anything else.
        /// </summary>
        void CreateColumns(XmlNode etype, string tableName, DataTableEx table) {
            var columnsNodes = GetNodeRecursive(etype, "Property");
            foreach (var n in columnsNodes) {
                string colName = n.Attributes["Name"].Value;
                var ntype = n.Attributes["Type"];
                if (ntype != null) {
                    var colType = GetColumnType(ntype.Value);

                    bool nullable;

                    if (n.Attributes["Nullable"] != null)
                        nullable = bool.Parse(n.Attributes["Nullable"].Value);
                    else
                        nullable = true;

                    if (n.Attributes["Partner"] != null) {
                        string partner = n.Attributes["Partner"].Value;
                    }

                    var dataCol = new DataColumnEx(colName, colType);
                    dataCol.AllowDBNull = nullable;
                    table.Columns.Add(dataCol);
                }

            }
        }

        /// <summary>
        /// For each NavigationProperty, child elements with a Property attribute pair a local
        /// column (Property) with a parent column (ReferencedProperty). Matching columns are tagged
        /// with that parent column and with the navigation's Type as parent table name, which
        /// InitTables resolves later. The table's ForeignKey array is replaced, not appended to.
        /// </summary>
        void CreateNavigations(XmlNode etype, string tableName, DataSet ds, DataTableEx table) {
            var columnsNodes = GetNodeRecursive(etype, "NavigationProperty");
            var cols = new List<DataColumnEx>();
            foreach (var n in columnsNodes) {

                string navName = n.Attributes["Name"].Value;

                var ntype = n.Attributes["Type"];
                string parentType = ntype != null ? ntype.Value : "";

                // Do we have a FK? 

                // There might be a navigation property for the same column ( ie ID
                if (n.Attributes["Partner"] != null) {
                    string partner = n.Attributes["Partner"].Value;
                }


                foreach (XmlNode c in n.ChildNodes) {
                    if (c.Attributes["Property"] == null) {
                        continue;
                    }
                    string parentCol = c.Attributes["Property"].Value;
                    string fkCol = c.Attributes["ReferencedProperty"].Value;

                    foreach (DataColumnEx dtCol in table.Columns) {
                        // A column named by several constraints is added to the list once per
                        // match.
                        if (dtCol.ColumnName == parentCol) {
                            dtCol.ParentColumnName = fkCol;
                            dtCol.ParentTableName = parentType;
                            cols.Add(dtCol);

                        }
                    }


                }

            }
            table.ForeignKey = cols.ToArray();
        }


        /// <summary>
        /// Collects the columns named by the Name attribute of each child of every Key element, in
        /// document order, so a composite key keeps its declared order. Names that match no column
        /// are dropped, and an entity with no Key gets an empty primary key.
        /// </summary>
        public void InitKeyColumns(XmlNode etype, DataTable table) {
            var keyColumns = GetNodeRecursive(etype, "Key");
            var cols = new List<DataColumn>(keyColumns.Count);
            foreach (var k in keyColumns) {
                foreach (XmlNode c in k.ChildNodes) {
                    var colName = c.Attributes["Name"].Value;
                    foreach (DataColumn col in table.Columns) {
                        if (col.ColumnName == colName) {
                            cols.Add(col);
                            break;
                        }
                    }
                }
            }
            table.PrimaryKey = cols.ToArray();
        }

        /// <summary>
        /// Maps an Edm type name by exact, case-sensitive comparison; any name not listed, such as
        /// "Edm.Date", falls back to object, as Edm.GeographyPoint does. Edm.Int64 and Edm.Long
        /// both give Int64, and Edm.Float and Edm.Single both give Single.
        /// </summary>
        public static Type GetColumnType(string stype) {

            if (stype.Equals("Edm.String"))
                return typeof(string);
            else if (stype.Equals("Edm.Int32"))
                return typeof(Int32);
            else if (stype.Equals("Edm.Int64"))
                return typeof(Int64);
            else if (stype.Equals("Edm.Int16"))
                return typeof(Int16);
            else if (stype.Equals("Edm.Long"))
                return typeof(Int64);
            else if (stype.Equals("Edm.Decimal"))
                return typeof(Decimal);
            if (stype.Equals("Edm.Double"))
                return typeof(Double);
            else if (stype.Equals("Edm.Float"))
                return typeof(Single);
            else if (stype.Equals("Edm.Binary"))
                return typeof(byte[]);
            else if (stype.Equals("Edm.DateTimeType"))
                return typeof(DateTime);
            else if (stype.Equals("Edm.Single"))
                return typeof(Single);
            else if (stype.Equals("Edm.Boolean"))
                return typeof(Boolean);
            else if (stype.Equals("Edm.DateTimeOffset"))
                return typeof(DateTimeOffset);
            else if (stype.Equals("Edm.Guid"))
                return typeof(Guid);
            else if (stype.Equals("Edm.Byte"))
                return typeof(Byte);
            else if (stype.Equals("Edm.GeographyPoint"))
                return typeof(object);
            else
                return typeof(object);
        }

    }


    /// <summary>
    /// Adds nothing to BaseSchemaBuilder and behaves exactly like it.
    /// </summary>
    public class SchemaBuilderVersion4 : BaseSchemaBuilder {

    }
}
