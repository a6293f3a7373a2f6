/*
 * Wraps user code in a fixed C# template. The template holds using directives, the
 * Cymevio.Scripting namespace, and a ScriptEngine class whose Main pulls services and an R engine
 * out of Parameters. After that come the user code, return null, private fields, the dump helper
 * and the closing braces. GetHeaderCode and GetFooterCode return the text before and after the
 * user code, so header + query + footer equals ToString.
 */
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq.Builder
{
    using Cymevio.Scripting.Engine.Net.Builder;

    public class RCSharpScriptBuilder
    {

        string Query = string.Empty;
        StringBuilder sb = new StringBuilder();


        public void SetQuery(string query)
        {
            Query = query;
        }

        public override string ToString()
        {
            // The buffer is cleared first, so repeated calls return the same text instead of
            // growing.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);

            // The query lands inside Main after iout, provider and engine have been assigned, so
            // the user code can use them.
            sb.Append(Query);
            sb.Append(BodyEnd);
            // DumpContent is placed after the private fields and before the footer, so it sits
            // inside the ScriptEngine class.
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);
            return sb.ToString();
        }

        public string GetHeaderCode()
        {
            return Header + Body;
        }

        public string GetFooterCode()
        {
            return BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
        }

        /// <summary>
        /// Main expects Parameters[0] to be an IScriptService and Parameters[1] an RDotNet.REngine;
        /// any other types make the casts throw.
        /// </summary>
        public string Body = @"public class ScriptEngine {
public DataSet Main(params object[] Parameters)
{
    IScriptService sservice = (IScriptService)Parameters[0];
    this.iout = sservice.GetService<IOutputService>();
    this.provider = sservice.GetService<DatabaseProvider>();
    this.engine = (RDotNet.REngine)Parameters[1];
";

        public string BodyEnd = @"return null;
}  
private IOutputService iout;
private DatabaseProvider provider;
private RDotNet.REngine engine;

";


        /// <summary>
        /// Closes the class opened by Body and the namespace opened by Header.
        /// </summary>
        public string Footer = @" 
    }
}";

#region Header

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

#endregion
    }
}
