/*
 * Lists script engine kinds, grouped by blank lines into LINQ, F#, Java, C# and VB.NET sets.
 */
namespace Cymevio.Database.Query.Engine.Linq
{
    public enum ScriptEngineType
    {
        LinqToEF,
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

        /// <summary>
        /// None has the implicit value 12, while the default value 0 is LinqToEF, not None.
        /// </summary>
        None,
    }
}
