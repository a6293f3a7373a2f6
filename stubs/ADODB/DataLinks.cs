// Stand-in for the ADODB and MSDASC interop assemblies: the Data Link dialog is driven late-bound through the Windows COM components (ProgIDs ADODB.Connection, DataLinks); where they are not registered, as off Windows, the calls throw.
using System;
using System.Reflection;

namespace ADODB
{
    public interface Connection
    {
        string ConnectionString { get; set; }
    }

    public class ConnectionClass : Connection
    {
        public string ConnectionString { get; set; }
    }
}

namespace MSDASC
{
    public interface DataLinks
    {
        object PromptNew();
        bool PromptEdit(ref object connection);
    }

    public class DataLinksClass : DataLinks
    {
        // Shows the dialog for a new connection; null when the user cancels.
        public object PromptNew()
        {
            var com = Call(Create("DataLinks"), "PromptNew");
            return com == null ? null : new ADODB.ConnectionClass { ConnectionString = (string)Get(com, "ConnectionString") };
        }

        // Shows the dialog on the connection's settings; true when the user confirms them.
        public bool PromptEdit(ref object connection)
        {
            var conn = (ADODB.Connection)connection;
            object com = Create("ADODB.Connection");
            com.GetType().InvokeMember("ConnectionString", BindingFlags.SetProperty, null, com, new object[] { conn.ConnectionString });
            var args = new[] { com };
            var modifier = new ParameterModifier(1);
            modifier[0] = true;
            var links = Create("DataLinks");
            var ok = (bool)links.GetType().InvokeMember("PromptEdit", BindingFlags.InvokeMethod, null, links, args, new[] { modifier }, null, null);
            if (ok)
                conn.ConnectionString = (string)Get(args[0], "ConnectionString");
            return ok;
        }

        static object Create(string progId)
        {
            var type = Type.GetTypeFromProgID(progId);
            if (type == null)
                throw new PlatformNotSupportedException($"The COM component {progId} is not registered on this machine.");
            return Activator.CreateInstance(type);
        }

        static object Call(object com, string method)
        {
            return com.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, com, null);
        }

        static object Get(object com, string property)
        {
            return com.GetType().InvokeMember(property, BindingFlags.GetProperty, null, com, null);
        }
    }
}
