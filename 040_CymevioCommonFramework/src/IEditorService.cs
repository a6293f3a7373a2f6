/*
 * Exposes the parent form, application path and editor settings, and resolves a snippet path from
 * a query type and a snippet name.
 */
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Settings;
using System.Windows.Forms;

namespace Cymevio.Common.Framework
{
    public interface IEditorService
    {
        Form ParentFrame { get; }

        string AppPath { get; }

        EditorSettings EditorSettings { get; }

        string GetSnippetPath(QueryType qtype, string snipName);
    }
}
