/*
 * Keeps a provider's connection open for the life of a using block: construction forces it open
 * and disposal forces it closed.
 */
namespace Cymevio.Database.Objects {
    using System;
    using Cymevio.Database.Provider;

    sealed class ConnectionScope : IDisposable {
        readonly DatabaseProvider dbProvider;
        bool disposed;

		public ConnectionScope(DatabaseProvider provider) {
            provider.ForceOpenConnection();
			this.dbProvider = provider;
		}

		public void Dispose() {
            lock(this) {
				// Repeated Dispose calls close the connection only once.
				if (!disposed) {
					disposed = true;
					dbProvider.ForceCloseConnection();
				}
			}
		}
	}
}
