/*
 * Opens the schema export dialog for a selected database, giving it the connection's provider, the
 * message service and the database name; a selection that is not a DBase returns false and opens
 * nothing.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
	/// <summary>
	/// Schema Export Command
	/// </summary>
	public class DbSchemaExport : BaseAppCommand
	{
		public DbSchemaExport()
		{
			Name = "DbSchemaExport";
			Title = "Schema Export";
			TitleShort = "Schema";
			Tooltip = "Schema Export";
			ItemIcon = ImageLib.Schema16;
		}

		public override bool OnClick(object sender, object obj)
		{
			if (!(obj is DBase database)) return false;
			SchemaExportDialog.Show(Connection.DbProvider, ims, database.Name);
			return true;
		}
	}
}
