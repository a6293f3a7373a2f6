/*
 * Builds C# source for a ScriptEngine class that takes the output service and database provider
 * from Parameters[0] and an RDotNet.REngine from Parameters[1], so callers of the generated Main
 * must pass at least two arguments. ToString wraps the stored query between Header plus Body on
 * one side and BodyEnd, DumpContent and Footer on the other. GetHeaderCode and GetFooterCode split
 * that same text on either side of the query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    using Cymevio.Common.Framework;
    using Cymevio.Scripting.Engine.Net.Builder;

    public class LinqToRQueryBuilder
    {
        public string Body = @"public class ScriptEngine {
public DataSet Main(params object[] Parameters)
{
    IScriptService sservice = (IScriptService)Parameters[0];
    this.iout = sservice.GetService<IOutputService>();
    this.provider = sservice.GetService<DatabaseProvider>();
    this.engine = (RDotNet.REngine)Parameters[1];
";
        /// <summary>
        /// Query code that does not return ends at return null, and the Query helper below lets
        /// that code run SQL through the provider.
        /// </summary>
        public string BodyEnd = @"return null;
}  
private IOutputService iout;
private DatabaseProvider provider;
private RDotNet.REngine engine;

public DataSet Query(string sqlQuery){
    return this.provider.ExecuteQueryAsDataset(sqlQuery);
}
";
        public string Footer = @" 
    }
}";
        /// <summary>
        /// Holds both the using directives and the namespace's opening, so this builder has no
        /// separate imports field.
        /// </summary>
        public string Header = @"using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using RDotNet;
using Cymevio.Database.Provider;       
using Cymevio.Language.Extensions;
using Cymevio.Common.Framework;

namespace Cymevio.Scripting
{
";

        private string Query = string.Empty;
        readonly StringBuilder sb = new StringBuilder();

        public void SetQuery(string query)
        {
            this.Query = query;
        }

        public override string ToString()
        {
            // Empties the shared builder before rebuilding so repeated calls do not accumulate
            // text.
            sb.Remove(0, sb.Length);

            sb.Append(Header);
            sb.Append(Body);
            sb.Append(this.Query);
            sb.Append(BodyEnd);
            sb.Append(CSharpQueryBuilder.DumpContent);        
            sb.Append(Footer);

            return sb.ToString();
        }   
        public string GetHeaderCode()
        {
            string s = Header + Body;
            return s;
        }

        public string GetFooterCode()
        {
            string s = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return s;
        }
    }
}
