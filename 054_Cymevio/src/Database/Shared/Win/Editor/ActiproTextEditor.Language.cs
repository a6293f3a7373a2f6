/*
 * Logs the key of each syntax language that gets loaded, or an empty string when there is none,
 * through WriteLine.
 */
using ActiproSoftware.SyntaxEditor;

namespace Cymevio.Database.Shared.Win.Editor
{
    public partial class ActiproTextEditor
    {
        private void editor_DocumentSyntaxLanguageLoaded(object sender, SyntaxLanguageEventArgs e)
        {
            WriteLine("DocumentSyntaxLanguageLoaded: Language=" + (e.Language != null ? e.Language.Key : string.Empty));
        }
    }
}
