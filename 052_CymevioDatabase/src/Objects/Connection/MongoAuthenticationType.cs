using System.Data.Common;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects.Data;
using Cymevio.Database.Provider.SSH;
using Cymevio.Database.Objects.Logic;
using Cymevio.Common;
using Cymevio.Data.Base;

namespace Cymevio.Database.Objects.Connection
{
    /// <summary>
    /// None is 0, so an unset value means no authentication type.
    /// </summary>
    public enum MongoAuthenticationType
    {
        None, Kerberos, Username, LDAP, SCRAM, X509
    }
}
