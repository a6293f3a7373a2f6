namespace Cymevio.Database.Provider.Data.Query
{
    /// <summary>
    /// A directive given with a statement, a name and its value (for example NAME or Connection).
    /// </summary>
    public class QueryAttribute
    {
        public QueryAttribute()
        {
        }

        public QueryAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;
    }
}
