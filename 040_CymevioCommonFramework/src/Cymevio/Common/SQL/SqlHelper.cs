namespace Cymevio.Common.SQL
{
    public static class SqlHelper
    {
        /// <summary>
        /// Makes a name safe inside a single-quoted SQL literal by doubling its quotes:
        /// "O'Neil" gives "O''Neil".
        /// </summary>
        public static string NormalizeSqlName(string name)
        {
            return name == null ? string.Empty : name.Replace("'", "''");
        }
    }
}
