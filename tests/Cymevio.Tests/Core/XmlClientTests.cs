/*
 * Exercises the XmlClient SQL parsers and the Binary value type. It covers the table and column
 * pairs from CREATE TABLE, quote- and parenthesis-aware splitting of INSERT values, Binary's text
 * form and the exception for a statement with no table.
 */
using Cymevio.Common.Framework.Data;
using Cymevio.Common.XmlClient;
using Xunit;

namespace Cymevio.Tests.Core
{
    public class XmlClientTests
    {
        [Fact]
        public void CreateTableStatementGivesTableAndColumns()
        {
            // The square brackets around the table name are removed. Each entry in Fields is a
            // name and type pair, so entry 1 is Name and varchar.
            var parser = new ParseCreateSql("CREATE TABLE [Person] (Id int, Name varchar)");

            Assert.Equal("Person", parser.TableName);
            Assert.Equal(2, parser.Fields.Count);
            Assert.Equal(new[] { "Name", "varchar" }, parser.Fields[1]);
        }

        [Fact]
        public void InsertValuesWithCommasGiveOneValuePerField()
        {
            var parser = new ParseInsertSql("INSERT INTO t (a,b,c) VALUES ('x, y',2,concat('p','q'))");

            // The comma inside 'x, y' and the commas inside concat(...) do not split values,
            // giving three values for three fields. Strings keep their quotes, and the number and
            // call are copied unchanged.
            Assert.Equal("{'a':'x, y','b':2,'c':concat('p','q')}", parser.ToJson(false));
        }

        [Fact]
        public void UserDefinedBinaryHasTheBsonSubtypeCode()
        {
            // Byte 1 is "AQ==" in base64, and 128 is BSON's user-defined binary subtype, 0x80.
            Assert.Equal("{ \"$binary\": \"AQ==\", \"$type\" : 128 }", new Binary(new byte[] { 1 }, Binary.BinarySubtype.UserDefined).ToString());
        }

        [Fact]
        public void StatementWithoutTableIsRefused()
        {
            // The exception comes from the constructor itself, since ParseCreateSql parses as it
            // is built.
            Assert.Throws<XmlDbParseSqlException>(() => new ParseCreateSql("SELECT 1"));
        }
    }
}
