/*
 * Holds only DumpContent: VB.NET text for two Output overloads that forward an object, with an
 * empty or given message, to iout.Output.
 */
using System;
using Cymevio.Scripting.Engine.Net.Builder;

namespace Cymevio.Database.Query.Engine.Linq {
    public class VBNetQueryBuilder : BaseScriptBuilder {

        public VBNetQueryBuilder()
            : base(true) { 
        }

        public static string DumpContent = "            \r\n\r\nPrivate Sub Output(obj As Object)\r\n\tiout.Output(String.Empty, obj)\r\nEnd Sub\r\n        \r\nPrivate Sub Output(obj As Object, message as String)\r\n\tiout.Output(message, obj)\r\nEnd Sub\r\n\t\t\r\n";
    }
}
