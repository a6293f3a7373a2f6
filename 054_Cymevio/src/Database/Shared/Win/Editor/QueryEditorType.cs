namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// What an editor control edits: the query language for its highlighting and IntelliSense, or
    /// EditorOnly for a plain editor without query tools.
    /// </summary>
    public enum QueryEditorType
    {
        None,
        SQL,
        JSON,
        CSHARP,
        VBNET,
        FSHARP,
        Linq,
        LinqToXml,
        CustomQueryScriptEditor,
        EditorOnly
    }
}
