/*
 * Builds Irony string literal terminals delimited by double quotes, as JSON strings are.
 */
using Irony.Parsing;

namespace Cymevio.Scripting.Framework
{
    public static class TerminalFactory2
    {
        public static StringLiteral CreateJsonStringLiteral(string name)
        {
            return new StringLiteral(name, "\"");
        }
    }
}
