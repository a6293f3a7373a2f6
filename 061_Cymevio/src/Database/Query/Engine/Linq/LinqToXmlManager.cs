/*
 * Manages LINQ to XML scripts on LinqToDataSetManager's execution path. For C#, the header and
 * footer come from CSharpLinqToXmlQueryBuilder, while scriptBuilder stays the DataSet builder set
 * by the base. AllCode builds a fresh XML builder on every call, whatever the language.
 */
using System.CodeDom.Compiler;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToXmlManager : LinqToDataSetManager
    {
        public LinqToXmlManager(ScriptLanguage lang)
            : base(lang)
        {
            if(lang == ScriptLanguage.CSharp)
            {
                CSharpLinqToXmlQueryBuilder builder = new CSharpLinqToXmlQueryBuilder();
                this.HeaderCode = builder.GetHeaderCode();
                this.FooterCode = builder.GetFooterCode();
            }
            InitBackWorker();
        }
        public override string AllCode(string code)
        {
            CSharpLinqToXmlQueryBuilder TQueryEvaluatorBuilder = new CSharpLinqToXmlQueryBuilder();
            TQueryEvaluatorBuilder.SetQuery(code);
            return TQueryEvaluatorBuilder.ToString();
        }
    }
}
