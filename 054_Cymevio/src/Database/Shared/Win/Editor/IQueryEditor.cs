using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// A query or script editor control: the workbench, the data-source explorer and the text
    /// editor drive it through this.
    /// </summary>
    public interface IQueryEditor
    {
        bool IsDirty { get; set; }

        bool ContentChanged { get; set; }

        string CurrentFile { get; }

        void ExecuteQuery();

        void ExecuteQuery(string query);

        void ExplainQuery(string query);

        void AddSelectionToSnippet(bool onlySelection);

        void OnConnection(DatabaseProvider provider);
    }
}
