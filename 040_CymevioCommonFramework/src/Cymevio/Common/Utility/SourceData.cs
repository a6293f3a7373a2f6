using Cymevio.Database.Objects;

namespace Cymevio.Common.Utility
{
    /// <summary>
    /// A data source offered for selection, e.g. a project connection: its name and kind.
    /// </summary>
    public class SourceData : DbObject
    {
        public SourceData(string name, string category)
        {
            Name = name;
            Category = category;
        }

        public override string GetExecuteStatement()
        {
            return string.Empty;
        }

        public override string GetCreateStatement(bool refresh = false)
        {
            return string.Empty;
        }
    }
}
