/*
 * Runs trigger SQL through a DatabaseProvider and reports the outcome through the injected
 * IMessageService. Each method shows an info dialog and returns true on success, or shows the
 * caught exception and returns false, so callers receive a flag instead of an exception.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Trigger
{
	public class TriggerManager
	{
		readonly IMessageService ims;

		public TriggerManager(IMessageService ims)
		{
			this.ims = ims;
		}

		public bool CreateTrigger(DatabaseProvider provider, string sqlCmd)
		{
			try
			{
				provider.ExecuteNonQuery(sqlCmd);

				ims.ShowInfoDialog("The trigger successfully created.");

				return true;
			} catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);

				return false;
			}
		}

		public bool DeleteTrigger(DatabaseProvider provider, DbTrigger DbIndex)
		{
			try
			{
				// The name goes in as given, so a trigger named t1 produces "DROP TRIGGER t1".
				var sqlCmd = string.Format(@"DROP TRIGGER {0}", DbIndex.Name);
				provider.ExecuteCommand(sqlCmd);

				ims.ShowInfoDialog("The trigger '" + DbIndex.Name + "' successfully deleted.");

				return true;
			} catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);

				return false;
			}
		}
	}
}
