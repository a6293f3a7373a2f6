namespace Cymevio.Database.Core.Table
{
    /// <summary>
    /// What the copy-table dialog asks for: the new name, structure only or with the rows, and
    /// the condition the copied rows meet.
    /// </summary>
    public class CopyTableSettings
    {
        public string newTableName = string.Empty;
        public bool copyOnlyStructure;
        public bool copyStructureAndData = true;
        public string whereCondition = string.Empty;
    }
}
