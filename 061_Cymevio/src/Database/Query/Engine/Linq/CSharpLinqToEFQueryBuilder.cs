/*
 * Produces C# source for a LINQ-to-Entities script by wrapping the user's query inside a generated
 * ScriptEngine class. ToString concatenates Header, Body, the query, BodyEnd,
 * CSharpQueryBuilder.DumpContent and Footer. GetHeaderCode and GetFooterCode return the same text
 * split around the query.
 */
using System.Text;
using Cymevio.Scripting.Engine.Net.Builder;







using System.Data;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class CSharpLinqToEFQueryBuilder : BaseScriptBuilder
    {
// ReSharper disable once InconsistentNaming
#region private

        private string Query = string.Empty;
        private readonly StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Opens the class and Main. The generated Main expects Parameters[0] to cast to
        /// IScriptService and Parameters[1] to be the connection string, and the query is pasted
        /// after these lines as the rest of Main's body.
        /// </summary>
        public string Body = @"public class ScriptEngine {
public DataSet Main(params object[] Parameters)
{
    IScriptService sservice = (IScriptService)Parameters[0];
    this.iout = sservice.GetService<IOutputService>();
    this.provider = sservice.GetService<DatabaseProvider>();
    string constr = Parameters[1].ToString();
    this.db = new  DatabaseEntities(constr);

";

        /// <summary>
        /// Closes Main with return null, so Main returns null unless the query returns first. It
        /// also declares the iout field that DumpContent's Output helpers call.
        /// </summary>
        public string BodyEnd = @"return null;                        
}  
private IOutputService iout;
private DatabaseEntities db;
private DatabaseProvider provider;

public DataSet Query(string sqlQuery){
return this.provider.ExecuteQueryAsDataset(sqlQuery);
}

";

        public string Footer = @"
  }
}";

        public string Header = @"using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;        
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;                
namespace Cymevio.Scripting {
";

// ReSharper restore InconsistentNaming
#endregion

        public CSharpLinqToEFQueryBuilder()
            : base(true)
        {
        }

        public override void SetQuery(string query)
        {
            Query = query;
        }

        public override string ToString()
        {
            // Clearing the reused buffer first keeps earlier calls' text out of the result. Before
            // any SetQuery call, the query part is empty.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(Query);
            sb.Append(BodyEnd);
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);
            return sb.ToString();
        }

        public override string GetHeaderCode()
        {
            string start = Header + Body;
            return start;
        }

        public override string GetFooterCode()
        {
            string footer = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return footer;
        }
    }
}
