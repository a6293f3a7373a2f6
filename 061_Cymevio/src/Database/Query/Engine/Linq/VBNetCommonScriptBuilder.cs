/*
 * Produces VB.NET source in which the stored query text becomes the body of Sub Main inside a
 * ScriptEngine class in the Cymevio.Scripting namespace. ToString joins Header, Body, query,
 * BodyEnd, VBNetQueryBuilder.DumpContent and Footer. GetHeaderCode and GetFooterCode return the
 * text before and after the query, matching that layout.
 */
using System;
using Cymevio.Database.Query.Engine.Linq;

namespace Cymevio.Scripting.Engine.Net.Builder {
    public class VBNetCommonScriptBuilder : BaseScriptBuilder {
        private string Query = string.Empty;

        /// <summary>
        /// Main is a Sub, so unlike the C# builder the script returns nothing; Parameters(0) must
        /// be an IScriptService.
        /// </summary>
        public string Body = @"Public Class ScriptEngine

Public Sub Main(ParamArray Parameters As Object())
    Dim sservice As IScriptService = DirectCast(Parameters(0), IScriptService)
    Me.iout = sservice.GetService(Of IOutputService)()

";

        public string BodyEnd = @"                      
End Sub
Private iout As IOutputService
";

        public string Footer = @" 	End Class
End Namespace
";

        public string Header = @"Imports System 
Imports System.Linq
Imports System.Collections.Generic
Imports System.Text
Imports System.Windows.Forms
Imports System.Data
Imports Cymevio.Database.Provider  
Imports Cymevio.Common.Framework  
      
Namespace Cymevio.Scripting
";

        private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();

        public VBNetCommonScriptBuilder() : base(true) {
        }

        public override void SetQuery(string query) {
            Query = query;
        }

        public override string ToString() {
            // Clears the shared builder first; otherwise repeated calls would accumulate text.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(Query);
            sb.Append(BodyEnd);
            sb.Append(VBNetQueryBuilder.DumpContent);
            sb.Append(Footer);
            return sb.ToString();
        }

        public override string GetHeaderCode() {
            string result = Header + Body;
            return result;
        }

        public override string GetFooterCode() {
            string result = BodyEnd + VBNetQueryBuilder.DumpContent + Footer;
            return result;
        }
    }
}
