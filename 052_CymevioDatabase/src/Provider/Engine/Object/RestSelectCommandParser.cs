/*
 * Separates a SELECT target into a bare table name and its optional parenthesized arguments, then
 * reads an optional Path clause, as in the sample "Employee" with "Path /3".
 */
namespace Cymevio.Database.Provider.Engine.Object
{
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Provider.Util;
    using System.Text;

    internal class RestSelectCommandParser : ParseSelectSql
    {
        public string[] ParameterValues { get { return _options; } set { _options = value; } }
        public string Path { get; set; }
        private string[] _options;

        public override void PreParse(string sql)
        {
            ReqisterQueryKeyWord("Path", true);
        }

        public override void PostParse(string cmd)
        {
            string name = TableName;
            string data = StringHelper.Substring(name, '(', ')', '"');

            if (!string.IsNullOrEmpty(data))
            {
                // Pieces are split on commas without trimming, so the text "3, 5" yields "3" and "
                // 5". If no argument text is found, the property stays null.
                ParameterValues = data.Split(',');
            }

            int differ = name.LastIndexOf('(') != -1 ? name.LastIndexOf('(') : name.Length;

            name = name.Substring(0, differ);
            name = name.TrimEnd(new char[] { });
            name = name.TrimStart(new char[] { });

            TableName = name;



            Path = GetQueryValue(" Path", true);
        }

        public override string GetSample()
        {
            var m = new StringBuilder();
            m.AppendLine("SELECT *  FROM Employee ");
            m.AppendLine("Path /3");
            return m.ToString();
        }
    }
}
