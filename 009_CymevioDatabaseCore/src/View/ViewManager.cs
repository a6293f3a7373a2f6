/*
 * Manages views on top of BaseDbObjectManager. The constructor stores the provider and the message
 * service in inherited fields.
 */
using System;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.View
{
	public class ViewManager : BaseDbObjectManager
	{
		public ViewManager(DatabaseProvider dialect, IMessageService ims)
			: base()
		{
			provider = dialect;
			msgService = ims;
		}

		/// <summary>
		/// Uses the provider passed in here, while DropDbObject uses the stored one.
		/// </summary>
		public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
		{
			return BaseCreateDbObject(provider, sqlCmd);
		}

		public override bool DropDbObject(string viewName)
		{
			try
			{
				// On failure, the error is shown and false is returned.
				provider.ExecuteNonQuery("drop view " + viewName);
				return true;
			} catch (Exception ex)
			{
				msgService.ShowErrorDialog(ex);
				return false;
			}
		}
	}
}
