/*
 * Builds C# source that puts the user's query inside the Main method of a
 * Cymevio.Scripting.ScriptEngine class. Main takes an IScriptService as its first parameter and
 * obtains the output service and database provider from it. ToString joins Header, Body, the
 * query, BodyEnd, the shared CSharpQueryBuilder.DumpContent and Footer. GetHeaderCode and
 * GetFooterCode return the text before and after the query, whose line count maps compiler error
 * lines back to the query.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Cymevio.Scripting.Engine.Net.Builder {
    public class CSharpLinqToXmlQueryBuilder : BaseScriptBuilder
    {
        public CSharpLinqToXmlQueryBuilder() : base(true) { }

        public string Header = @"using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;       
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;           
namespace Cymevio.Scripting {
";

        public string Body = @"public class ScriptEngine {

public void Main(params object[] Parameters)
{   IScriptService sservice = (IScriptService)Parameters[0];
    this.iout = sservice.GetService<IOutputService>();
    this.provider = sservice.GetService<DatabaseProvider>();

";
        /// <summary>
        /// Closes Main and adds a Query helper that runs SQL through the provider and returns a
        /// DataSet.
        /// </summary>
        public string BodyEnd = @"    
                  
}  
private IOutputService iout;
private DatabaseProvider provider;

public DataSet Query(string sqlQuery) {
return this.provider.ExecuteQueryAsDataset(sqlQuery);
}
";

        public string Footer = @"
  }
}";

        private string Query = string.Empty;
        private StringBuilder sb = new StringBuilder();
        

        public override void SetQuery(string query) {
            this.Query = query;
        }

        public override string ToString() {
            // Clears the reused buffer so repeated calls do not pile up earlier output.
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
            string code = Header + Body;
            return code;
        }

        public override string GetFooterCode() {
            string code = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return code;
        }
    }
}
