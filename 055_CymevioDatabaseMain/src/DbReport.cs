/*
 * Lets a user open a report on a selected database: OnClick builds the schema report matching the
 * connection's provider type and passes it to the main service together with the database's name.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Main
{
	public class DbReport : BaseAppCommand
	{
		public DbReport()
		{
			Name = "DbReport";
			Title = "Report";
			TitleShort = "Report";
			Tooltip = "Report Properties";
			ItemIcon = ImageLib.Report16;
		}

		public override bool OnClick(object sender, object obj)
		{
			if (!(obj is DBase database)) return false;

			ReportData _rd = DatabaseReportFactory.GetReport(Connection.DbProvider.ProviderType, DbObjectType.Schema);
			mainService.ShowReport(_rd, database.Name, database.Name, "", Connection);
			return true;
		}
	}
}
