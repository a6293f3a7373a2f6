using System.IO;

namespace Cymevio.Database.Provider.Data.Connection.Db
{
    /// <summary>
    /// A delimited text file read with its first row as the column names or not.
    /// </summary>
    public class CSVConnectionInfo : DbConnectionInfo
    {
        public bool HasHeaders { get; set; } = true;

        public override void ToConnectionString()
        {
            ConnectionString = "Source=" + DatabaseFile + ";HasHeaders=" + HasHeaders + ";";
        }
    }

    /// <summary>
    /// An XML database file (a DataSet written with its schema).
    /// </summary>
    public class XmlDbConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            ConnectionString = "Source=" + DatabaseFile + ";WriteSchema=True;";
        }
    }

    /// <summary>
    /// An EffiProz database (its .properties file).
    /// </summary>
    public class EfzConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            ConnectionString = "Connection Type=File;Initial Catalog=" + Path.ChangeExtension(DatabaseFile, null) + ";User=" + Username + ";Password=" + Password + ";";
        }
    }

    /// <summary>
    /// A Visual FoxPro database container through the VFP OLE DB provider.
    /// </summary>
    public class FoxProConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + DatabaseFile + ";";
        }
    }

    /// <summary>
    /// The dBASE files of a folder through the Jet dBASE ISAM.
    /// </summary>
    public class dBaseConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetDirectoryName(DatabaseFile) + ";Extended Properties=dBASE IV;User ID=Admin;Password=" + Password + ";";
        }
    }
}
