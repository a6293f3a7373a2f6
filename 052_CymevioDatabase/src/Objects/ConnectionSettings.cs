/*
 * Wraps a DatabaseProvider in a value type that exposes its connection string and defines
 * equality, including == and !=, by comparing the wrapped providers.
 */
using System;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects {
	public struct ConnectionSettings {
		readonly DatabaseProvider database;

		/// <summary>
		/// The null check runs only in this constructor; default(ConnectionSettings) skips it and
		/// leaves database null.
		/// </summary>
		public ConnectionSettings(DatabaseProvider database) {
			if (database == null)
				throw new ArgumentNullException("database");
			this.database = database;
		}

		public string ConnectionString {
			get { return database.ConnectionString; }
		}

		public static bool operator ==(ConnectionSettings x, ConnectionSettings y) {
			return Equals(x, y);
		}

		public static bool operator !=(ConnectionSettings x, ConnectionSettings y) {
			return !Equals(x, y);
		}

		public override int GetHashCode()
        {
            return base.GetHashCode();
        }

		public override bool Equals(object obj) {
			if (!(obj is ConnectionSettings))
				return false;
			return Equals(this, (ConnectionSettings)obj);
		}

		/// <summary>
		/// Uses == on the two provider references.
		/// </summary>
		static bool Equals(ConnectionSettings x, ConnectionSettings y) {
			return x.database == y.database;
		}
	}
}
