namespace Cymevio.Database.Query
{
    public enum VisualizerType
    {
        /// <summary>
        /// Default is the last member; default(VisualizerType) is TableView, value 0.
        /// </summary>
        TableView, TreeView,Chart,Label, Text,PivotTable,Html,Pdf,Json,Xml,Default,
        // Names the script editors use.
        None, CHART = Chart, SingleChart = Chart, Grid = TableView
    }

    public enum QueryDataType
    {
        Table, Tree, Html, Xml, Link, Image, Chart, Pdf, Text, None,
        // Result-event kinds the engines report, and data kinds of 060/061; the per-statement
        // names of older engines mean a query result, their end names the total.
        QueryResult, TotalResult, Query, Result, Output, Auto, Json,
        SqlRow = QueryResult, Single = QueryResult, SqlData = QueryResult, Executered = QueryResult,
        TotalInfo = TotalResult, EndResult = TotalResult, DataTable = Table, String = Text, Url = Link
    }
}
