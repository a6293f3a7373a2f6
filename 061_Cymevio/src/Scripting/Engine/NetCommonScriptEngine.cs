using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Connection;
using Cymevio.Database.Provider.Linq;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Scripting.Framework;
using Cymevio.Framework.Services;
using Cymevio.Business.Framework;

namespace Cymevio.Scripting.Engine
{
	using Language = Cymevio.Language.Framework.Language;
	public class NetCommonScriptEngine : LinqToDbScriptingEngine
	{
		public NetCommonScriptEngine(Language slang, DatabaseProvider provider) : base(slang, provider)
		{
			this.provider = provider;

			var shredder = new CSharpLinqToDSXQueryBuilder();
			HeaderCode = shredder.GetHeaderCode();
			FooterCode = shredder.GetFooterCode();

			// Only a LinqToDllProvider adds compile references: the source named in its connection
			// string comes first, then each extra library listed there.
			if (provider != null && (provider is LinqToDllProvider))
			{
				var conStr = new LinqToXConnectionString(provider.ConnectionData.ConnectionString);
				References.Add(conStr.Source);

				foreach (string lib in conStr.References)
					References.Add(lib);
			}

			var ObjShred = new ObjectShredder<CSharpQueryBuilder>();
			RuntimeReferences.Add("Cymevio.Scripting.Extensions.dll");
		}
	}
}
