/*
 * Splits a SELECT target written like a call, such as "Calc (3,5)", into a bare table name and an
 * argument list, then reads an optional Property clause. PreParse registers the keyword, and
 * PostParse needs TableName to already hold the raw target text.
 */
namespace Cymevio.Database.Provider.Engine.Object
{
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Provider.Util;
    using System.Text;

    internal class ObjectSelectCommandParser : ParseSelectSql
    {
        public string[] ParameterValues { get { return _options; } set { _options = value; } }
        public string Property { get; set; }
        private string[] _options;

        public override void PreParse(string sql)
        {
            ReqisterQueryKeyWord("Property", true);
        }

        public override void PostParse(string cmd)
        {
            string name = TableName;
            string data = StringHelper.Substring(name, '(', ')', '"');

            if (!string.IsNullOrEmpty(data))
            {
                // This is set only when argument text is found, so ParameterValues stays null
                // otherwise.
                ParameterValues = data.Split(',');
            }

            // For "Calc (3,5)" the last '(' is at index 5, giving "Calc ". The empty-array trims
            // strip whitespace, leaving "Calc". With no '(' the name is kept whole.
            int differ = name.LastIndexOf('(') != -1 ? name.LastIndexOf('(') : name.Length;

            name = name.Substring(0, differ);
            name = name.TrimEnd(new char[] { });
            name = name.TrimStart(new char[] { });

            TableName = name;



            Property = GetQueryValue(" property", true);
        }

        public override string GetSample()
        {
            var m = new StringBuilder();
            m.AppendLine("SELECT *  FROM Calc (3,5) ");
            m.AppendLine("OFFSET 0 LIMIT 500");
            return m.ToString();
        }
    }
}
