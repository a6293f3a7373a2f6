/*
 * Bundles appPath, AssPath, a language and a database provider as public fields without behavior.
 */
using Cymevio.Database.Provider;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine
{
	using Language = Cymevio.Language.Framework.Language;
	public class ThreadInfo
	{
		public string appPath;
		public string AssPath;
		public Language lang;
		public DatabaseProvider provider;
	}
}
