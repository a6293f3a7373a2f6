/*
 * Keeps the whole connection definition inside one FbConnectionStringBuilder. ToConnectionString
 * copies that builder's text, and FromConnectionString replaces the builder wholesale.
 */
namespace Cymevio.Database.Provider.Data.Connection {
    using System.Data.Common;
    using FirebirdSql.Data.FirebirdClient;
    using Cymevio.Database.Provider.Util;
    using System.Drawing.Design;

    public class FireBirdConnectionInfo : DbConnectionInfo  {
        public FbConnectionStringBuilder FBCSB = new FbConnectionStringBuilder();
        string page_Size = "1024";
        public int ConnLifeTime = 60;
        public int MinPoolSize = 1;
        public int MaxPoolSize = 50;

      
        public string Package_Size
        {
            get
            {
                return page_Size;
            }
            set {
                page_Size = value;
            }
        }
    

        public override void ToConnectionString()
        {
            // Only FBCSB's contents are emitted. Inherited Host, Username and similar values
            // appear only if they were set on the builder itself.
            ConnectionString = FBCSB.ConnectionString;
        }
         
        public override void FromConnectionString(string conStr)
        {
            // A new builder replaces the old one, discarding any earlier settings not present in
            // conStr.
            FBCSB = new FbConnectionStringBuilder(conStr);
        }

    }
}
