using System;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects {
	/*! \brief Provides information about databases related events */
	public class DatabaseProviderEventArgs : EventArgs {
		/// <summary>
		/// Null is rejected here, and DBase is set only here, so handlers always get a provider.
		/// </summary>
		public DatabaseProviderEventArgs(DatabaseProvider database) {
			if (database == null)
				throw new ArgumentNullException("database");
			this.DBase = database;
		}

		/*! \brief The database the event refers to */
		public DatabaseProvider DBase { get; private set; }
	}
}
