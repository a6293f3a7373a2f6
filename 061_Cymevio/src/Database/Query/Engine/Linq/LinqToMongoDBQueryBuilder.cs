/*
 * Builds C# source for a ScriptEngine class whose Main casts the DatabaseProvider from
 * Parameters[0] to MongoProvider and exposes its server and database to query code as the fields
 * server and db. ToString joins Imports, Header, Body, the stored query, BodyEnd,
 * CSharpQueryBuilder.DumpContent and Footer in that order. GetHeaderCode and GetFooterCode give
 * the parts before and after the query, matching ToString. Unlike CSharpLinqToDSXQueryBuilder it
 * has no base class and no AddNamespace, so adding imports means changing the public Imports
 * field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    using Cymevio.Common.Framework;
    using Cymevio.Scripting.Engine.Net.Builder;

    public class LinqToMongoDBQueryBuilder
    {
        /// <summary>
        /// Query code inserted after this text runs inside Main, which here returns DataSet, and
        /// the explicit casts throw at run time if the provider is not a MongoProvider.
        /// </summary>
        public string Body = @"public class ScriptEngine {

    public DataSet Main(params object[] Parameters)
    {
        IScriptService sservice = (IScriptService)Parameters[0];
        this.iout = sservice.GetService<IOutputService>();
        this.provider = (MongoProvider)sservice.GetService<DatabaseProvider>();
        this.server = (MongoServer)provider.MongoServer;
        this.db = (MongoDatabase)provider.MongoDatabase;

";
        public string BodyEnd = @"  return null;                    
    }  
    public MongoServer server; 
    public MongoDatabase db;
    private IOutputService iout;
    private MongoProvider provider;

";
        public string Footer = @" 
    }
}";
        /// <summary>
        /// Ends with the namespace's opening brace and no newline, so Body continues on the same
        /// line.
        /// </summary>
        public string Header = @"namespace Cymevio.Scripting 
{";
        public string Imports = @"using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Numerics;      
using Cymevio.Database.Provider;
using Cymevio.Common.Framework; 
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
";
        private string Query = string.Empty;
        readonly StringBuilder sb = new StringBuilder();

        public void SetQuery(string query)
        {
            this.Query = query;
        }

        public override string ToString()
        {
            // Clears the reused builder so each call starts from empty text.
            sb.Remove(0, sb.Length);

            sb.Append(Imports);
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
            string s = Imports + Header + Body;
            return s;
        }

        public string GetFooterCode()
        {
            string s = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
            return s;
        }
 
    }
}
