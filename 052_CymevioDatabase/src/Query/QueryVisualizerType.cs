/*
 * Defines how a query result is displayed and what kind of data a query returns.
 */
namespace Cymevio.Database.Query
{
    public enum VisualizerType
    {
        TableView, TreeView,Chart,Label, Text,PivotTable,Html,Pdf,Json,Xml,Default,
        None, CHART = Chart
    }

    public enum QueryDataType
    {
        Table, Tree, Html, Xml, Link, Image, Chart, Pdf, Text, None,
        Auto, DataTable, Json, Output, QueryResult, Result, String, TotalResult, Url,
        /// <summary>
        /// These six names equal QueryResult and the next line's two equal TotalResult, so a value
        /// cannot tell the aliases apart.
        /// </summary>
        Query = QueryResult, SqlData = QueryResult, SqlRow = QueryResult, Single = QueryResult, Data = QueryResult, Executered = QueryResult,
        EndResult = TotalResult, TotalInfo = TotalResult
    }
}
