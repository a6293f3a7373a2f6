/*
 * Reuses the SQL query editor unchanged, declaring no members of its own.
 */
using Cymevio.Database.Query.Editor;

namespace Cymevio.Scripting.Editor
{
    public class ExtensionScriptEditor : SqlQueryControl
    {
    }
}
