/*
 * Wraps a stored query in generated C# source for a ScriptEngine class whose Main returns a
 * DataSet. ToString joins Header, Body, the query, BodyEnd, CSharpQueryBuilder.DumpContent and
 * Footer in that order. GetHeaderCode and GetFooterCode return the text before and after the
 * query, so header + query + footer reproduces ToString's output.
 */
using System;
using Cymevio.Scripting.Engine.Net.Builder;

namespace Cymevio.Database.Query.Engine.Linq {
    public class CSharpCommonQueryBuilder : BaseScriptBuilder {
        private string Query = String.Empty;

        /// <summary>
        /// The generated Main casts Parameters[0] to IScriptService, so callers must pass that
        /// service first; it fills iout before the query text runs.
        /// </summary>
        public string Body =
@"
 public class ScriptEngine {
 public DataSet Main(params object[] Parameters)
 {
   IScriptService sservice = (IScriptService)Parameters[0];
   this.iout = sservice.GetService<IOutputService>();
";


        public string BodyEnd = @" return null;                     
 }  
 private IOutputService iout;

";

        public string Footer = @"
    }
 }";

        public string Header =
            @"using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Net; 
using System.Numerics;    
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;  
namespace Cymevio.Scripting {
";

        private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
        
        public CSharpCommonQueryBuilder() : base(true) {
        }

        public override void SetQuery(string query) {
            Query = query;
        }
        
        public override string ToString() {
            // Empties the reused builder so each call starts fresh instead of appending to the
            // previous result.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(Query);
            sb.Append(BodyEnd);
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);
            return sb.ToString();
        }

        public override string GetHeaderCode() {
            string result = Header + Body;
            return (result);
        }

        public override string GetFooterCode() {
            string result = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return (result);
        }
    }
}
