/*
 * Specializes LinqToDbScriptingEngine around CSharpLinqToXmlQueryBuilder. For Csharp, the
 * constructor copies the builder's header and footer code into HeaderCode and FooterCode; for
 * other languages those keep whatever the base constructor set. AllCode does not check the
 * language: on every call it creates a new builder, hands it the code through SetQuery and returns
 * the builder's ToString text.
 */
using Cymevio.Scripting.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine.Net.Builder;

namespace Cymevio.Scripting.Engine.Net
{
    using Language = Cymevio.Language.Framework.Language;
    public class LinqToXmlScriptingEngine : LinqToDbScriptingEngine
    {
        public LinqToXmlScriptingEngine(Language lang, DatabaseProvider provider) :
            base(lang, provider)
        {
            if (lang == Language.Csharp)
            {
                CSharpLinqToXmlQueryBuilder builder = new CSharpLinqToXmlQueryBuilder();
                this.HeaderCode = builder.GetHeaderCode();
                this.FooterCode = builder.GetFooterCode();
            }
        }
        public override string AllCode(string code)
        {
            CSharpLinqToXmlQueryBuilder builder = new CSharpLinqToXmlQueryBuilder();
            builder.SetQuery(code);
            return builder.ToString();
        }

    }
}
