/*
 * Lists the nineteen script engine kinds: LINQ variants, .NET and Java languages, data and query
 * languages, pivot, workflow, and None.
 */
namespace Cymevio.Scripting.Engine
{
    public enum ScriptEngineType
    {
        LinqToSql,
        LinqToXml,
        LinqToMongoDB,
        LinqToDataSet,
        FSharpCommon,
        FSharpLinqToDataset,
        JavaCommon,
        JavaScript,
        CSharpCommon,
        CSharpR,
        VBNetCommon,
        SQL,
        JQL,
        JSON,
        MongoDB,
        Pivot,
        Workflow,
        GraphQL,
        None,
    }
}
