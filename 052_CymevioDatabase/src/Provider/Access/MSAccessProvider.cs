using Cymevio.Database.Provider.OleDb;

namespace Cymevio.Database.Provider.Access
{
    /// <summary>
    /// A Microsoft Access database file through the Jet/ACE OLE DB provider.
    /// </summary>
    public class MSAccessProvider : OleDbProvider
    {
        public MSAccessProvider()
        {
            ProviderType = ProviderType.MSAccess;
            IsFileBaseDatabase = true;
        }

        public override void LoadDatabaseList()
        {
            InitDatabase();
        }
    }

    public class MsAccessProvider : MSAccessProvider
    {
    }
}
