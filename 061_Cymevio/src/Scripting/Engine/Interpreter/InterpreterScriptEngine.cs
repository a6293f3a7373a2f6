/*
 * Runs a script through an external executable by way of the renderer, then reports what the run
 * produced as query-result events. _ExecuteScript passes the script text, the extra scripts and
 * the bound datasets to the renderer, renders with the parameters, and runs ExePath with Args,
 * which fills the result dataset. Each row of a "Plots" table in that dataset becomes one event:
 * links as HTML, text or XML as strings, and other rows as images decoded from bytes. The
 * renderer's errors and the dataset are returned together in an ExecuteResultData.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Database.Drivers;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Parser;
using Cymevio.Database.Query;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Extensions;
using Cymevio.Scripting.Framework;

#endregion

namespace Cymevio.Scripting.Engine.Interpreter {
    public class InterpreterScriptEngine : BaseScriptEngine {
        private InterpreterScriptRenderer renderer;
        private DataSetEx resultds;

        /// <summary>
        /// The one renderer passed in here is reused on every execution, so its Content, Scripts
        /// and bound data are overwritten by each call.
        /// </summary>
        public InterpreterScriptEngine (string rexePath, IFrameworkServiceProvider ifsprovider, InterpreterScriptRenderer renderer) {
            this.renderer = renderer;
            IFSProvider = ifsprovider;
            ExePath = rexePath;
        }

        public override void Dispose () {
            if (resultds != null)
                resultds.Dispose ();
            base.Dispose ();
        }

        public virtual string Args { get; set; }

        public virtual string ExePath { get; set; }

        public virtual string Filter {
            get { return "Script (*.txt)|*.txt"; }
        }

        public override string Extension {
            get { return "txt"; }
        }

        public string ExecuteAsHtml (string rscriptContent, List<DataSet> dsList) {
            var text = "";
            return text;
        }

        /// <summary>
        /// An empty script returns null rather than an ExecuteResultData. A null resultds argument
        /// is replaced by a new DataSetEx named MainDataSet, so the renderer always has a dataset
        /// to fill.
        /// </summary>
        protected override ExecuteResultData _ExecuteScript (DatabaseProvider provider, DataSet resultds, List<DataSet> dsList,
            Dictionary<string, string> paramsDic, string scriptContent, string[] scripts) {
            SetProvider (provider);

            if (scriptContent.Length == 0)
                return null;

            cancelQuery = false;

            if (resultds == null)
                resultds = new DataSetEx ("MainDataSet");

            FireQueryResult (QueryStatus.Scanning, 0, "Executable", ExePath, null, -1);

            // The steps must run in this order: the renderer needs its provider, content and
            // scripts set and its data bound before Render, and Render must come before Run, which
            // executes ExePath with Args and the renderer's file extension and fills resultds.
            renderer.IFSProvider = IFSProvider;
            renderer.Content = scriptContent;
            renderer.Scripts = scripts;
            renderer.BindData (dsList, null);
            renderer.Render (false, true, paramsDic);
            renderer.Run (resultds, ExePath, Args, renderer.File_Extension);

            if (FireResultEvents) {
                var qInfo = new BaseQueryInfo ();
                FireQueryResult (QueryStatus.Finished, counter, qInfo.Query, string.Empty, resultds);

                // A second Finished event carries the renderer's text output, and it is sent only
                // when that output is not empty.
                if (renderer.OutputContent != string.Empty)
                    FireQueryResult (QueryStatus.Finished, counter, qInfo.Query, string.Empty, renderer.OutputContent);

                var dt = resultds.Tables["Plots"];

                if (dt != null) {
                    // j is a 1-based row counter that stands in as the id when the Id column is
                    // DBNull, so a third row with no Id gets id 3.
                    var j = 0;
                    foreach (DataRow dr in dt.Rows) {
                        j++;
                        var fileType = dr["Type"];
                        var fileName = dr["Name"];
                        var title = dr["Title"];
                        var fileId = dr["Id"];

                        var type = fileType != DBNull.Value ? fileType.ToString () : "";
                        var name = fileName != DBNull.Value ? fileName.ToString () : "";
                        var title_ = title != DBNull.Value ? title.ToString () : "";
                        // A non-null Id is unboxed with (int), so the column must hold Int32
                        // values.
                        var id = fileId != DBNull.Value ? (int)fileId : j;

                        if (type == "link") {
                            var value = dr["File"].ToString ();
                            FireQueryResult (QueryDataType.Html, QueryStatus.Finished, id, name, title_, string.Empty, value);
                            continue;
                        }

                        if (type == "text" || type == "xml") {
                            var value = dr["Text"].ToString ();
                            FireQueryResult (QueryDataType.String, QueryStatus.Finished, id, name, title_, string.Empty, value);
                            continue;
                        }

                        // Rows of any other type are treated as images: Plot must hold a byte
                        // array that System.Drawing can decode, and rows with a null or DBNull
                        // plot are skipped.
                        var plotInfo = dr["Plot"];
                        if (plotInfo == null || plotInfo == DBNull.Value) {
                            continue;
                        }

                        var memstream = new System.IO.MemoryStream ((byte[])plotInfo);
                        var img = System.Drawing.Image.FromStream (memstream);
                        FireQueryResult (QueryDataType.Image, QueryStatus.Finished, id, name, title_, string.Empty, img);
                    }
                }
            }

            // The renderer's errors are returned with the dataset whether or not result events
            // were fired.
            var errorStream = renderer.Errors;

            var retResult = new ExecuteResultData ();
            retResult.Errors = errorStream;
            retResult.ResultDataSet = resultds;
            return retResult;
        }
    }
}
