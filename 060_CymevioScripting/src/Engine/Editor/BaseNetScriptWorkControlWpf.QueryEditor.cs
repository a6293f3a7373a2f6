/*
 * Implements IQueryEditor explicitly by forwarding each member to this control's own script
 * members, so a query-editor host can drive the script editor through that interface.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Scripting.Engine.Editor
{
    // IQueryEditor in terms of this control's script members.
    public partial class BaseNetScriptWorkControlWpf
    {
        string IQueryEditor.CurrentFile
        {
            get { return textEditor.CurrentFile; }
        }

        void IQueryEditor.ExecuteQuery()
        {
            ExecuteScript();
        }

        void IQueryEditor.ExecuteQuery(string query)
        {
            ExecuteScript(query);
        }

        void IQueryEditor.ExplainQuery(string query)
        {
            ExplainScript(query);
        }

        /// <summary>
        /// Only the provider's ConnectionData is passed on; a null provider throws a
        /// NullReferenceException here.
        /// </summary>
        void IQueryEditor.OnConnection(DatabaseProvider provider)
        {
            OnConnection(provider.ConnectionData);
        }
    }
}
