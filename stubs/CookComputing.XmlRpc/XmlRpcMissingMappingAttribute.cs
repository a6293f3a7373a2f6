// Stand-in for CookComputing.XmlRpc's XmlRpcMissingMappingAttribute: says what to do with struct members the XML-RPC reply lacks.
using System;

namespace CookComputing.XmlRpc
{
    public enum MappingAction
    {
        Ignore,
        Error
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property)]
    public class XmlRpcMissingMappingAttribute : Attribute
    {
        public XmlRpcMissingMappingAttribute(MappingAction action)
        {
            Action = action;
        }

        public MappingAction Action { get; }
    }
}
