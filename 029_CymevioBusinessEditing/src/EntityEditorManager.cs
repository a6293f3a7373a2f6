/*
 * Moves one entity's data between a DataTable, HTML editing templates and the database provider.
 * Init must run first: it stores the provider, the table, a schema-only clone and the database
 * object that later calls use. SetEditData fills bound input, textarea and select elements from a
 * row, GetContentWithLookupValues fills select elements with options queried through the provider,
 * and SaveDataRow writes one row through the provider before adding it to the table.
 */
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using HtmlAgilityPack;
using Cymevio.Business.Logic;
using Cymevio.Business.Logic.Renderer;
using Cymevio.Common.Framework;
using System;
using System.Windows;



namespace Cymevio.Business.Editing
{

    public class EntityEditorManager : IProgressService
    {      
        public IMessageService ims;

        public DataTable Data;
        /// <summary>
        /// Schema-only copy of Data made by Init; it holds no rows.
        /// </summary>
        public DataTable DataClone;
        public DbTable Dbo;
        private DatabaseProvider provider;

        private IMainService mainService;

        public EntityEditorManager(IMainService mainService,IMessageService ims)
        {
            this.ims = ims;
            this.mainService = mainService;
        }



        /// <summary>
        /// After Init both Data and DataClone belong to a DataSet: an existing one is kept,
        /// otherwise one named after the table is created. DataTable.Clone returns a table with no
        /// DataSet, so the second branch runs on each call.
        /// </summary>
        public void Init( DatabaseProvider provider, DataTable dt,DbTable dbo)
        {

            this.provider = provider;


            this.Data = dt;

            DataClone = dt.Clone();
            this.Dbo = dbo;

            DataSet ds = dt.DataSet;
            if (ds == null)
            {
                ds = new DataSet(dt.TableName);
                ds.Tables.Add(dt);
            }

            DataSet ds2 = DataClone.DataSet;
            if (ds2 == null)
            {
                ds2 = new DataSet(dt.TableName);
                ds2.Tables.Add(DataClone);
            }
        }

        /// <summary>
        /// Returns a detached row with Data's schema, not yet added to Data; every DateTime column
        /// starts at the local current time, other columns keep their defaults.
        /// </summary>
        public DataRow GetNewRow()
        {
            DataRow nr = this.Data.NewRow();
            foreach (DataColumn col in this.Data.Columns)
            {
                if (col.DataType == typeof(System.DateTime))
                {
                    nr[col] = System.DateTime.Now;
                }
            }

            return nr;
        }

        public void Cancel()
        {

        }

        /// <summary>
        /// Returns the whole template with bound element values replaced; unbound elements and all
        /// other markup are carried over as parsed.
        /// </summary>
        public string SetEditData(DataTable dt, DataRow drow, string content)
        {


            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(content);

            // SelectNodes returns null when nothing matches, which SetData treats as nothing to
            // do.
            HtmlNodeCollection inodes = doc.DocumentNode.SelectNodes("//input");
            SetData(inodes, dt, drow);

            HtmlNodeCollection tnodes = doc.DocumentNode.SelectNodes("//textarea");
            SetData(tnodes, dt, drow);

            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//select");
            SetData(nodes, dt, drow);


            return doc.DocumentNode.OuterHtml;

        }

        /// <summary>
        /// The binding is stripped of braces and split on dots: '{Orders.Total}' binds column Total
        /// and '{Db.Orders.Total}' binds the third token Total; a missing binding reads as 'NULL',
        /// which has one token and is skipped like any other one-token binding.
        /// </summary>
        private void SetData(HtmlNodeCollection nodes, DataTable dt, DataRow drow)
        {

            if (nodes == null)
                return;  

            foreach (var node in nodes)
            {
                string bindname = node.GetAttributeValue("binding", "NULL");
                string format = node.GetAttributeValue("VFormat", string.Empty);
                string ptype = node.GetAttributeValue("PType", string.Empty);

                bindname = bindname.TrimEnd('}');
                bindname = bindname.TrimStart('{');

                string[] tokens = bindname.Split('.');
                if (tokens.Length < 2)
                    continue;

                string BindCol = tokens[1];
                if (tokens.Length > 2)
                    BindCol = tokens[2];

                string strval = BaseRenderer.GetValueFromRow(dt, drow, BindCol, format, ptype);

                // A textarea shows its body as text, so the value is HTML-encoded into it; other
                // elements take the value in their value attribute.
                if (node.Name.Equals("textarea", StringComparison.OrdinalIgnoreCase))
                {
                    node.InnerHtml = System.Net.WebUtility.HtmlEncode(strval);
                }
                else
                {
                    node.SetAttributeValue("value", strval);
                }

            }
        }

      

        /// <summary>
        /// drow must be detached, for instance from GetNewRow, since DataRowCollection.Add throws
        /// ArgumentException for a row already in a table. Its values are copied into a one-row
        /// clone so the provider receives only that row, in the Added state; drow is added to dt
        /// and accepted only after SaveTable returns, so a failed save leaves dt unchanged.
        /// </summary>
        public void SaveDataRow(DataTable dt, DataRow drow, string content)
        {
            DataTable cdt = dt.Clone();

            cdt.BeginLoadData();
            var row = cdt.NewRow();
            cdt.Rows.Add(row);

            foreach (DataColumn col in cdt.Columns)
            {
                row[col.ColumnName] = drow[col.ColumnName];
            }
            cdt.EndLoadData();
          

            provider.SaveTable(cdt, Dbo);
            dt.Rows.Add(drow);
            drow.AcceptChanges();

        }

        public void SaveDataTable(DataTable dt)
        {
            provider.SaveTable(dt, Dbo);
        }



        /// <summary>
        /// Runs the provider's select query for Dbo, built from the parent table and row, and
        /// returns the result as a new table.
        /// </summary>
        public System.Data.DataTable SearchData(DataTable parentdt, DataRow drow, string searchContent)
        {


            string expression = provider.GetSelectQuery(Dbo, parentdt, drow);

            DataTable cdt = provider.ExecuteQuery(Dbo.Name, expression);

            return cdt;

        }

        public void GetEditData(DataTable dt, DataRow drow, string content)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(content);

            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//input");
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    string bindname = node.GetAttributeValue("binding", "");
                    string strval = node.GetAttributeValue("value", "");
                    if (string.IsNullOrEmpty(strval))
                        continue;

                }
            }


        }

        


        /// <summary>
        /// Each select with a source attribute is refilled with one option per row of its lookup
        /// query, and its original inner HTML becomes the option template; a select without source
        /// ends up empty. The saved value comes from the drow column named by the binding's second
        /// token, trimmed; DBNull gives an empty saved value, which never selects an option.
        /// </summary>
        public string GetContentWithLookupValues(DataTable table,DataRow drow, string content)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(content);

            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//select");
            List<HtmlNode> nl = new List<HtmlNode>();
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    string strsource = node.GetAttributeValue("source", "");
                    string strbinding = node.GetAttributeValue("binding", "");
                    string query = node.GetAttributeValue("query", "");
                    string template = node.InnerHtml;

                    node.InnerHtml = string.Empty;

                    if (string.IsNullOrEmpty(strsource))
                        continue;

                    string strsavedvalue = string.Empty;

                    if (!string.IsNullOrEmpty(strbinding))
                    {

                        strbinding = strbinding.Trim('{');
                        strbinding = strbinding.Trim('}');
                        string[] tokens = strbinding.Split('.');
                        string tablename = tokens[0];
                        string columName = "";
                        if (tokens.Length > 1)
                            columName = tokens[1];

                        columName = columName.TrimStart();
                        columName = columName.TrimEnd();

                        object dobj = drow[columName];
                        if (dobj != DBNull.Value)
                            strsavedvalue = drow[columName].ToString();
                    }

                    // The source yields a table name and a comma-separated column list; for table
                    // Status and columns Code,Name the default query is "select Code,Name from
                    // Status", and a query attribute replaces it.
                    DataSourcePath dsp = DataSourceHelper.ParseDataSource(strsource);
                    string dtname = dsp.FirstToken;
                    string collist = dsp.SecondToken;
                    string[] cols = collist.Split(',');

                    string strselect = "select " + collist + " from " + dtname;
                    if (!string.IsNullOrEmpty(query))
                        strselect = query;

                    try
                    {
                        DataTable dt1 = provider.ExecuteQuery(dtname, strselect);
                        foreach (DataRow row in dt1.Rows)
                        {

                            string op = "";
                            // Without a template, row[collist] uses the whole list as one column
                            // name, so this path expects a single listed column; its encoded text
                            // is both value and label, selected when it equals the saved value
                            // ignoring case.
                            if (string.IsNullOrEmpty(template))
                            {
                                string strdisp = row[collist].ToString(); ;

                                string seltag =  string.Empty;

                                if ((strsavedvalue != string.Empty) && strdisp.Equals(strsavedvalue, StringComparison.OrdinalIgnoreCase))
                                {
                                    seltag = " selected='selected' ";
                                }

                                string strenc = System.Net.WebUtility.HtmlEncode(strdisp);
                                op = "<option value='" + strenc + "'  "+ seltag + "> " + strenc + "</option>";

                            }
                            else
                            {
                                op = template??"";
                            }

                            // Each "@Column" is replaced by HTML-encoded text. For example, the template
                            // "<option value='@Code'>@Name</option>" with Code=1 and Name=Open
                            // gives "<option value='1'>Open</option>". A match on any listed
                            // column marks the option selected.
                            foreach (string col in cols)
                            {
                                string strdisp = row[col].ToString();

                                op = op.Replace("@" + col, System.Net.WebUtility.HtmlEncode(strdisp));

                                if (strsavedvalue != string.Empty)
                                    if (strdisp.Equals(strsavedvalue, StringComparison.OrdinalIgnoreCase))
                                    {
                                        string selattr = " selected='selected' ";
                                        op = op.Replace("<option", "<option " + selattr);
                                    }

                            }

                            HtmlNode opnode = HtmlNode.CreateNode(op);
                            node.ChildNodes.Add(opnode);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing query is reported in a message box; options already added stay
                        // and the remaining selects are still processed.
                        MessageBox.Show(ex.Message);
                    }

                }
            }


            return doc.DocumentNode.OuterHtml;

        }



    }
}
