/*
 * Checks ParseSelectSql through a subclass that registers the top, skip and options keywords
 * before parsing, then copies top and skip into Count and Start after parsing. One test has every
 * keyword present and one has none.
 */
using Cymevio.Common.XmlClient;
using Xunit;

namespace Cymevio.Tests.Core
{
    public class SelectParserTests
    {
        // The keyword set the OData client's parser registers.
        private class ODataLikeParser : ParseSelectSql
        {
            /// <summary>
            /// Called by Parse before it splits the query, so the keywords must be registered here
            /// to be recognised.
            /// </summary>
            public override void PreParse(string sql)
            {
                ReqisterQueryKeyWord("options", false);
                ReqisterQueryKeyWord("top", false);
                ReqisterQueryKeyWord("skip", false);
            }

            /// <summary>
            /// Runs after the split, once each keyword's value is available. Absent keywords leave
            /// Count and Start untouched.
            /// </summary>
            public override void PostParse(string cmd)
            {
                if (ContainsKey("top"))
                    Count = GetQueryValueAsInt("top", false);
                if (ContainsKey("skip"))
                    Start = GetQueryValueAsInt("skip", false);
            }
        }

        [Fact]
        public void KeywordsSplitTheQueryAfterFrom()
        {
            var parser = new ODataLikeParser();
            // The uppercase TOP still matches the registered "top". Each keyword's value runs up
            // to the next keyword, so options keeps "$orderby=Price" whole.
            parser.Parse("SELECT * FROM Products TOP 10 skip 20 options $orderby=Price");

            Assert.Equal("Products", parser.TableName);
            Assert.Equal(10, parser.Count);
            Assert.Equal(20, parser.Start);
            Assert.Equal("$orderby=Price", parser.GetQueryValue("options", false));
        }

        [Fact]
        public void QueryWithoutKeywordsIsAllTableName()
        {
            var parser = new ODataLikeParser();
            // The trailing semicolon is not part of the table name. A keyword that never appears
            // gives an empty string from GetQueryValue, not null.
            parser.Parse("select * from Employee;");

            Assert.Equal("Employee", parser.TableName);
            Assert.False(parser.ContainsKey("top"));
            Assert.Equal(string.Empty, parser.GetQueryValue("options", false));
        }
    }
}
