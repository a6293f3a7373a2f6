/*
 * Carries the import arguments as one object, since BackgroundWorker.RunWorkerAsync takes a single
 * argument. backWorker_DoWork reads the fields back out and passes them on to Import.
 */
using Cymevio.Database.Enterprise.Import.Xml;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Import
{
	public class ImportWrapper
	{
		public int errorLimit;
			
		public string gzipFile;
		public ImportOptions options;
		public string password;
		public DatabaseProvider provider;
		
		public ImportWrapper(DatabaseProvider provider, ImportOptions options, string gzipFile, string password, int errorLimit)
		{
			this.provider = provider;
			this.gzipFile = gzipFile;
			this.password = password;
			this.errorLimit = errorLimit;
			this.options = options;
		}
	}
}
