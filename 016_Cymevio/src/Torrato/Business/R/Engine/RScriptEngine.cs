/*
 * R interpreter engine that runs a script through its RScriptRenderer and can render the last
 * result as HTML. _ExecuteScript gives the renderer the script text, input data sets and
 * parameters. The renderer binds and renders them, then runs the R executable with a fresh
 * DataSetEx, which is kept in resultds. ExportResultToHtml reads that data set: first the rows of
 * a Plots table, then every other table except Output and Error, all laid out through one shared
 * ItemsHtmlView. Because these members share state, an export reflects only the most recent run
 * and returns an empty string before any run.
 */
using System.Collections.Generic;
using System.Data;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;

using Cymevio.Business.RProject.Engine;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Query.Engine.Linq.Builder;

namespace Torrato.Business.R.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    public class RScriptEngine : InterpreterScriptEngine
    {
        /// <summary>
        /// _ExecuteScript uses this field, not the renderer argument handed to the constructor.
        /// </summary>
        RScriptRenderer renderer = new RScriptRenderer();
        /// <summary>
        /// Replaced on every non-empty run and read by ExportResultToHtml.
        /// </summary>
        DataSetEx resultds;
        ItemsHtmlView itemsView = new ItemsHtmlView();

        public RScriptEngine(string rexePath, IFrameworkServiceProvider ifsprovider, InterpreterScriptRenderer renderer)
            : base(rexePath, ifsprovider, renderer)
        {
            this.IFSProvider = ifsprovider;
            this.ExePath = rexePath;
        }

        #region  IScriptEngine Members
        public override string ExePath { get; set; }

        public override string Filter
        {
            get { return "R Script (*.r)|*.r"; }
        }

        public override string Extension
        {
            get { return ".r"; }
        }

        protected override Cymevio.Scripting.Engine.Net.ExecuteResultData _ExecuteScript(Cymevio.Database.Provider.DatabaseProvider provider
            , System.Data.DataSet ds, List<DataSet> dsList
            , Dictionary<string, string> parameter, string scriptContent, string[] scripts)
        {
            this.SetProvider(provider);
            // An empty script returns null without running, which leaves resultds from any earlier
            // run in place.
            if (scriptContent.Length == 0)
                return null;
            this.cancelQuery = false;
 
            var dsProvider = this.IFSProvider.GetService<IDataSetProvider>();
            resultds = new DataSetEx("MainDataSet");
            renderer.IFSProvider = this.IFSProvider;
            renderer.Content = scriptContent;
            // Data sets and parameters are bound before Render, and Run then executes the R
            // executable with the renderer's file extension and the new result data set.
            renderer.BindData(dsList, parameter);
            renderer.Render(dsProvider, parameter);
            renderer.Run(resultds, ExePath, "", renderer.File_Extension);

            if (this.FireResultEvents)
            {
                var info = new BaseQueryInfo();
                // The reported query text comes from a new BaseQueryInfo, not from the script that
                // ran.
                this.FireQueryResult(Cymevio.Database.Query.QueryStatus.Done, counter, info.Query, string.Empty, resultds, 0);
            }
            return new ExecuteResultData() { ResultDataSet = resultds };
        }

    
        public string ExportResultToHtml(string tableWidth)
        {
            if (resultds == null) return string.Empty;
            DataTable table = resultds.Tables["Plots"];
            int itemCount = table != null ? table.Rows.Count : 0;
            // The count gets one slot beyond the plot rows; for example, 3 plots give 4 items,
            // which makes a 2x2 grid.
            itemCount++;
            itemsView.Init(itemCount, tableWidth);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Each value in the plot column goes through Visualize, so a byte array shows
                    // up as an image.
                    itemsView.Visualize(row["plot"]);
                }
            }

            foreach (DataTable table2 in resultds.Tables)
            {
                // Skips Output, Error and the Plots table already shown; each remaining table
                // becomes a nested HTML table cell.
                if (table2.TableName == "Output" || table2.TableName == "Error" || table2.TableName == "Plots")
                    continue;
                itemsView.Visualize(table2);
            }
            return itemsView.GetContent();
        }

        #endregion

        #region IScriptEngine

        /// <summary>
        /// Always R; declared as a plain property rather than an override.
        /// </summary>
        public Language EditorType
        {
            get { return Language.R; }
        }

        #endregion
    }
}
