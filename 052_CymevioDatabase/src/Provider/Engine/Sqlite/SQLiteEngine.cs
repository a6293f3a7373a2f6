/*
 * Opens and closes a temporary SQLite provider over an in-memory database. Closing forces the
 * connection shut, then disconnects, and it skips a null provider.
 */
namespace Cymevio.Database.Provider.Engine.Sqlite
{
    #region Using Directives

    using System;


    #endregion Using Directives

    public class SQLiteEngine
    {
        private DatabaseProvider OpenInternalProvider()
        {
            DatabaseProvider _tempProvider = ProviderFactory.CreateProvider(ProviderType.Sqlite, "");
            // An in-memory SQLite database lives only while its connection is open, so forcing the
            // connection open keeps its contents until CloseInternalProvider.
            _tempProvider.Connect("Data Source=:memory:;Version=3;New=True;Password=xx", true);
            _tempProvider.ForceOpenConnection();
            return _tempProvider;
        }

        private void CloseInternalProvider(DatabaseProvider _tempProvider)
        {
            if (_tempProvider != null)
            {
                _tempProvider.ForceCloseConnection();
                _tempProvider.Disconnect();
            }
        }
    }
}
