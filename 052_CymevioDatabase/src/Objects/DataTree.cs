/*
 * Defines a table-like container, DataTree, that keeps results as a list of objects and turns them
 * into other forms: JSON text, a DataSet, a DataTable or XML. ToJson formats the items either as
 * BSON documents or through Json.NET, depending on the first item. ToDataSet and ToDataTable hand
 * Items, ItemType, Provider and TableName to a converter from ObjecToDataSetConverterFactory, and
 * ToXml builds on ToDataSet. ColumnsPair and Parameter are small value holders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

using MongoDB.Bson;
using Newtonsoft.Json;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    public class ColumnsPair
    {
        public ColumnsPair(string parentColumn, string childColumn)
        {
            ParentColumn = parentColumn;
            ChildColumn = childColumn;
        }

        public string ParentColumn { get; set; }

        public string ChildColumn { get; set; }
    }

    [ReadOnly(true)]
    public class Parameter
    {
        public string Name { get; set; }

        public string ProviderType { get; set; }

        public System.Type ParameterType { get; set; }

        public bool IsOutput { get; set; }
    }

    public class DataTree : DataTableEx
    {

       public  bool AddSubTables = false;
       string _esponse = string.Empty;

        public DataTree()
        {

        }
        
        public DataTree(DatabaseProvider provider)
        {
            this.Provider = provider;
        }

        /// <summary>
        /// Backs Items; the setter can replace the list, and GetList returns this same list object.
        /// </summary>
        List<object> _items = new List<object>();

        public string KeyField { get; set; }

        public System.Type ItemType { get; set; }

        public DatabaseProvider Provider { get; set; }

        public string Response
        {
            get { return _esponse; }
            set { _esponse = value; }
        }

        public List<object> Items
        {
            get { return _items; }
            set { _items = value; }

        }

        public IList GetList()
        {
            return Items;
        }



        public void ConvertData()
        {
           
        }


        /// <summary>
        /// The loop body returns on its first pass, so the answer depends only on Items[0]; an
        /// empty list gives false.
        /// </summary>
        public bool IsBsonDocument()
        {
            int nCounter = 0;
           
            while (nCounter < Items.Count)
            {
                return Items[nCounter] is BsonDocument;
            }

            return false;

        }

        public string ToJson()
        {

            if (Items.Count == 0)
            {
                return "[]";
            }

            StringBuilder sb = new StringBuilder();
            // The branch is chosen once from the first item and then applies to every item in the
            // list.
            if (this.IsBsonDocument())
            {

                sb.Append("[");
                foreach (object item in this.Items)
                {
                    string val = ((BsonDocument)item).ToString();
                    sb.AppendLine(val + ",");

                }
                // Each item was followed by "," and a newline; this cuts that tail from the last
                // item only, e.g. three characters when Environment.NewLine is "\r\n", before "]"
                // closes the array.
                sb.Remove(sb.Length - (Environment.NewLine.Length + 1), Environment.NewLine.Length + 1);
                sb.Append("]");
            }
            else
            {
                sb.Append("[");
                foreach (object item in this.Items)
                {
                    string val = JsonConvert.SerializeObject(item, new JsonSerializerSettings() { Formatting = Newtonsoft.Json.Formatting.Indented });
                    sb.AppendLine(val + ",");

                }
                sb.Remove(sb.Length - (Environment.NewLine.Length + 1), Environment.NewLine.Length + 1);
                sb.Append("]");
            }

            return sb.ToString();
        }


        public DataSet ToDataSet()
        {
            return ToDataSet(null);
        }



        /// <summary>
        /// The parameterless overload passes null here; the converter is picked from Provider and
        /// ItemType and receives resultds, Items and TableName.
        /// </summary>
        public DataSet ToDataSet(DataSet resultds)
        {
            return Logic.ObjecToDataSetConverterFactory.CreateConverter(this.Provider, this.ItemType).ConvertToDataSet(resultds, this.Items, this.TableName);

        }

        public DataTable ToDataTable()
        {
            return Logic.ObjecToDataSetConverterFactory.CreateConverter(this.Provider, this.ItemType).ConvertToDataTable(this.Items, this.TableName);

        }

        public string ToXml()
        {
            string result = "";
            using (var writer = new StringWriter())
            {
                // Builds a fresh DataSet on each call and serializes it with DataSet.WriteXml into
                // the string writer.
                this.ToDataSet().WriteXml(writer);
                result = writer.ToString();
            }

            return result;
        }




    }
}
