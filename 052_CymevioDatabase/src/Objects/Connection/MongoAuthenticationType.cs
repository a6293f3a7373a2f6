/*
 * Lists the authentication mechanisms a Mongo connection can use; None is the zero value, so an
 * unset field reads as None.
 */
using System.Data.Common;
using Cymevio.Database.Provider;
using Cymevio.Common;
using Cymevio.Data.Base;

namespace Cymevio.Database.Objects.Connection
{
    public enum MongoAuthenticationType
    {
        None, Kerberos, Username, LDAP, SCRAM, X509
    }
}
