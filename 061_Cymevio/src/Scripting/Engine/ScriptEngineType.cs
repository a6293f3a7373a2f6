namespace Cymevio.Scripting.Engine
{
    /// <summary>
    /// Kinds of script engine; None marks the absence of an engine.
    /// </summary>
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
        // Names 060's editors use for the engine they run on.
        SqlNetworkCommand = SQL, JqlNetworkCommand = JQL, SqlQueryParser = Pivot, MongoTextParser = MongoDB,
        CSharpSimpleHost = CSharpCommon, BaseCSharp = CSharpCommon, LinqXmlHost = LinqToXml, XmlTextParser = LinqToXml,
        MongoDbLinqHost = LinqToMongoDB, MapReduceHost = MongoDB, AGENTSCRIPT = CSharpCommon,
    }
}
