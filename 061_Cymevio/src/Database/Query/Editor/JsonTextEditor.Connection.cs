/*
 * Explicit IQueryEditor.OnConnection that hands only the provider's ConnectionData to this
 * editor's own OnConnection.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
    public partial class JsonTextEditor
    {
        void IQueryEditor.OnConnection(DatabaseProvider provider)
        {
            OnConnection(provider.ConnectionData);
        }
    }
}
