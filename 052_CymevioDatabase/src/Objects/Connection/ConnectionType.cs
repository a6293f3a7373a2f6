/*
 * Connection modes and the role a connection may use, each defaulting to zero.
 */
namespace Cymevio.Database.Objects.Connection{
    public enum ConnectionType
    {
        Basic = 0,
        TNS = 1,
        LDAP = 2,
    }

    public enum Rol
    {
        Default = 0,
        SYSDBA = 1,
    }
}
