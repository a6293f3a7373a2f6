/*
 * Picks the value formatter for an export: only the SQL export type with a non-null provider gets
 * the SQL formatter, and every other case gets the base one.
 */
namespace Cymevio.Database.Shared.Export
{
	using Cymevio.Database.Logic.Export;
	using Cymevio.Database.Provider;

	public class DataFormatFactory
	{
		public static BaseValueFormatter GetDataFormater(DatabaseProvider provider, DataExportOptions options)
		{
			// options is not read on this path, so it may be null when provider is null.
			if (provider == null)
			{
				return new BaseValueFormatter(provider, options);
			}

			if (options.ExportType == DataExportType.CSV || options.ExportType == DataExportType.CSV2)
			{
				return new BaseValueFormatter(provider, options);
			}

			return options.ExportType == DataExportType.SQL ? new BaseSqlValueFormatter(provider, options) : new BaseValueFormatter(provider, options);
		}
	}
}
