/*
 * Carries one WordPress user record exchanged over XML-RPC, with its values mapped by member name.
 */
using CookComputing.XmlRpc;
using Cymevio.Common.Utility;

namespace Cymevio.Database.Provider.WordPress
{
    /// <summary>
    /// When the XML-RPC response has no value for a member, that member is skipped instead of
    /// raising a mapping error.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public struct XmlRpcUserInfo
    {
        public string url;
        public int blogId;
        public string blogName;
        public string firstname;
        public string lastname;
        public string email;
        public string nickname;
    }
}
