/*
 * Assembles the full source text of a C# class named ScriptEngine around query code supplied by
 * the caller. SetQuery stores that code, and ToString places it inside the generated Main method.
 * It goes after the text that reads services from Parameters[0] and before the text that ends
 * Main, declares the fields and adds a Query helper. GetHeaderCode and GetFooterCode return the
 * pieces on either side of the query, so header plus query plus footer equals what ToString
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cymevio.Scripting.Engine.Net.Builder
{
    using Cymevio.Common.Framework;

    public class CSharpLinqToDSXQueryBuilder : BaseScriptBuilder
    {
        public string Namespaces = @"using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;    
using System.Net;       
using System.Numerics;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;           
";
        /// <summary>
        /// Opens class ScriptEngine and its Main method, so query text appended after this runs as
        /// statements inside Main and can use sservice, iout, provider and Query.
        /// </summary>
        public string Body = @"
public class ScriptEngine {

public object Main(params object[] Parameters)
{   IScriptService sservice = (IScriptService)Parameters[0];
    this.iout = sservice.GetService<IOutputService>();
    this.provider = sservice.GetService<DatabaseProvider>();

";     
        /// <summary>
        /// If the query code never returns, Main falls through to this return null.
        /// </summary>
        public string BodyEnd = @"return null;                    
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
        
        readonly StringBuilder sb = new StringBuilder();

        public string Header = @"namespace Cymevio.Scripting {
";
 
        public CSharpLinqToDSXQueryBuilder() : base(true) { }

		public override void AddNamespace(string item)
		{
			// Appends with no check, so adding the same name twice yields two identical using
			// lines.
			Namespaces = Namespaces + "using " + item + ";\n";
		}

        public override void SetQuery(string query) 
        {
            this.Query = query;
        }

        public override string ToString()
        {
            // The builder is reused between calls, so it is emptied first to keep earlier output
            // out of the result.
            sb.Remove(0, sb.Length);

            sb.Append(Namespaces);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(this.Query);
            sb.Append(BodyEnd);
            sb.Append(CSharpQueryBuilder.DumpContent);        
            sb.Append(Footer);

            return sb.ToString();
        }

        public override string GetHeaderCode()
        {
            string s = Namespaces + Header + Body;
            return s;
        }

        public override string GetFooterCode()
        {
            string s = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return s;
        }    
    }
}
