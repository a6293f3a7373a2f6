namespace Cymevio.Database.Provider.OleDb
{
    /// <summary>
    /// dBASE files (.dbf) of a folder through the Jet dBASE ISAM.
    /// </summary>
    public class dBaseProvider : OleDbProvider
    {
        public dBaseProvider()
        {
            ProviderType = ProviderType.dBase;
            IsFileBaseDatabase = true;
        }

        public override void LoadDatabaseList()
        {
            InitDatabase();
        }
    }

    /// <summary>
    /// A Visual FoxPro database (.dbc) through the VFP OLE DB provider.
    /// </summary>
    public class FoxProDriver : OleDbProvider
    {
        public FoxProDriver()
        {
            ProviderType = ProviderType.FoxPro;
            IsFileBaseDatabase = true;
        }

        public override void LoadDatabaseList()
        {
            InitDatabase();
        }
    }
}
