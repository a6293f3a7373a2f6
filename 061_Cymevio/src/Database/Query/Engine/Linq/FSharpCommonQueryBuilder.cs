/*
 * Builds F# source that puts the user's query inside a begin...end block in the Main member of
 * type ScriptEngine in module Cymevio.Scripting. Main reads an IScriptService from args.[0] and
 * binds iout and dbprovider from it. Because F# is indentation-sensitive, the query must be
 * indented to sit inside that block. ToString stops at BodyEnd and does not add Footer.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Cymevio.Scripting.Engine.Net.Builder {
    public class FSharpCommonQueryBuilder : BaseScriptBuilder {

        public FSharpCommonQueryBuilder() : base(true) { }

        public string Header = @"#light
module Cymevio.Scripting
open System
open System.Windows.Forms
open System.Linq
open System.Collections.Generic
open System.Data
open System.Data.Objects      
open System.Windows.Forms.DataVisualization.Charting
open Cymevio.Common.Framework     
open Cymevio.Database.Provider      
";

        public string Body = @"type ScriptEngine() =
      member this.Main([<ParamArray>] args: Object[]) =
        begin
            let  sservice = args.[0] :?> IScriptService
            let  iout = sservice.GetService<IOutputService>()
            let  dbprovider = sservice.GetService<DatabaseProvider>()

";
        public string BodyEnd = @"      end";

        public string Footer = @" }}";

        private string Query = string.Empty;
        private StringBuilder sb = new StringBuilder();

        public override void SetQuery(string query) {
            this.Query = query;
        }

        public override string ToString() {
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(Query);
            sb.Append(BodyEnd);
            return sb.ToString();
        }        

        /// <summary>
        /// Returns only Header without Body, unlike the C# builder, so this offset covers fewer
        /// lines than the code that actually precedes the query.
        /// </summary>
        public override string GetHeaderCode() {
            string code = Header;
            return code;
        }

        public override string GetFooterCode() {
            string code = BodyEnd;
            return code;
        }

    }
}
