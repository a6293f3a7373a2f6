namespace Cymevio.Database.Enterprise.Import.Xml
{
    /// <summary>
    /// Xml is 0, so an unset ImportType reads as Xml.
    /// </summary>
    public enum ImportType { Xml, CSv, Json, XmlFile = Xml, JsonFile = Json };  // *File: the import commands' names (055)
}
