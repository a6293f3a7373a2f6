namespace Cymevio.Database.Query
{
    public enum VisualizerType
    {
        /// <summary>
        /// Default is the last member; default(VisualizerType) is TableView, value 0.
        /// </summary>
        TableView, TreeView,Chart,Label, Text,PivotTable,Html,Pdf,Json,Xml,Default
    }

    public enum QueryDataType
    {
        Table, Tree, Html, Xml, Link, Image, Chart, Pdf, Text, None
    }
}
