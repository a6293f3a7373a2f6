/*
 * Turns text into typed values and describes SQL Server column types. The two-argument
 * GetNumericValue picks a parser from a type keyword. For "var" and for any keyword it does not
 * know, it falls back to the one-argument overload. That overload tries a fixed chain of TryParse
 * calls and returns the string itself when none succeeds. TypeList is a static table that pairs
 * SQL type names with a System.Data.SqlTypes type and a CLR type.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;

namespace Cymevio.Database.Provider.Util
{
    static class ConverterUtil
    {
        /// <summary>
        /// Keywords compare case-insensitively, so "INT", "int" and "Int32" all reach int.Parse. A
        /// null ntype throws NullReferenceException on the first Equals, and every Parse branch
        /// throws on text it cannot read instead of falling back.
        /// </summary>
        public static object GetNumericValue(string ntype, string nvalue)
        {

            if (ntype.Equals("var", System.StringComparison.OrdinalIgnoreCase))
            {
                return GetNumericValue(nvalue);
            }
            else if (ntype.Equals("string", System.StringComparison.OrdinalIgnoreCase))
            {
                return nvalue;
            }
            else if (ntype.Equals("int", System.StringComparison.OrdinalIgnoreCase))
            {
                // int, long, short and decimal parse with the current culture, while double, float
                // and single use the invariant culture, so "1.5" as a double reads the same on any
                // machine but the decimal keyword follows the machine's separators.
                return int.Parse(nvalue);
            }
            else if (ntype.Equals("double", System.StringComparison.OrdinalIgnoreCase))
            {
                return double.Parse(nvalue, CultureInfo.InvariantCulture);
            }
            else if (ntype.Equals("float", System.StringComparison.OrdinalIgnoreCase))
            {
                return float.Parse(nvalue, CultureInfo.InvariantCulture);
            }
            else if (ntype.Equals("long", System.StringComparison.OrdinalIgnoreCase))
            {
                return long.Parse(nvalue);
            }
            else if (ntype.Equals("short", System.StringComparison.OrdinalIgnoreCase))
            {
                return short.Parse(nvalue);
            }
            else if (ntype.Equals("decimal", System.StringComparison.OrdinalIgnoreCase))
            {
                return decimal.Parse(nvalue);
            }
            else if (ntype.Equals("single", System.StringComparison.OrdinalIgnoreCase))
            {
                // "single" gives the same float as "float", just as "Int64" matches "long" and
                // "Int32" matches "int".
                return float.Parse(nvalue, CultureInfo.InvariantCulture);
            }
            else if (ntype.Equals("Int64", System.StringComparison.OrdinalIgnoreCase))
            {
                return long.Parse(nvalue);

            }
            else if (ntype.Equals("Int32", System.StringComparison.OrdinalIgnoreCase))
            {
                return int.Parse(nvalue);
            }
            else
            {
                // attempt to parse with default
                return GetNumericValue(nvalue);
            }
        }
        /// <summary>
        /// Returns the first type whose TryParse accepts s, so the order of the checks decides the
        /// result type; a null s fails every TryParse and comes back as null.
        /// </summary>
        public static object GetNumericValue(string s)
        {
            short sResult = 0;
            int iResult = 0;
            long lResult = 0;
            double value = 0;
            float single = 0;

            decimal number = new decimal();



            // int is tried first with default styles, so "42" becomes int 42, while "3000000000"
            // overflows int and is then accepted by the double check, coming back as the double
            // 3E+09 rather than a long.
            if (int.TryParse(s, out iResult))
            {

                return iResult;
            }
            else if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                // double

                return value;


            }
            else if (long.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out lResult))
            {
                return lResult;

            }
            else if (float.TryParse(s, out single))
            {
                return single;
            }
            else if (decimal.TryParse(s, out number))
            {
                return number;
            }
            else if (short.TryParse(s, out sResult))
            {
                // Text such as "abc" fails every check, including this one, and drops to the final
                // branch that returns s unchanged.
                return sResult;
            }
            else return s;
        }
        /// <summary>
        /// Each entry pairs a SQL type name with its SqlTypes type and its CLR type. Entries such
        /// as "cursor" or "table" are built from the name alone, and those using the named native
        /// argument give only a CLR type. Sized names like "nvarchar(1)" and "binary(1)" map to a
        /// single char or byte, while the unsized forms map to string or byte[]. The CLR type
        /// decimal appears under decimal, money, numeric and smallmoney.
        /// </summary>
        internal static List<SqlTypeMapper> TypeList = new List<SqlTypeMapper>{
            new SqlTypeMapper("bigint",typeof(SqlInt64), typeof(long)),
            new SqlTypeMapper("binary",typeof(SqlBytes),typeof(byte[])),
            new SqlTypeMapper("bit",typeof(SqlBoolean),typeof(bool)),
            new SqlTypeMapper("char",typeof(SqlChars), typeof(char)),
            new SqlTypeMapper("cursor"),
            new SqlTypeMapper("date",typeof(SqlDateTime),typeof(System.DateTime)),
            new SqlTypeMapper("datetime",typeof(SqlDateTime),typeof(System.DateTime)),
            new SqlTypeMapper("datetime2",native: typeof(System.DateTime)),
            new SqlTypeMapper("DATETIMEOFFSET",native: typeof(System.DateTimeOffset)),
            new SqlTypeMapper("decimal",typeof(System.Data.SqlTypes.SqlDecimal),typeof(decimal)),
            new SqlTypeMapper("float",typeof(SqlDouble),typeof(double)),
            new SqlTypeMapper("image"),
            new SqlTypeMapper("int",typeof(System.Data.SqlTypes.SqlInt32),typeof(int)) ,
            new SqlTypeMapper("money",typeof(System.Data.SqlTypes.SqlMoney),typeof(decimal)),
            new SqlTypeMapper("varchar(100)",typeof(SqlChars),typeof(string)),
            new SqlTypeMapper("ntext"),
            new SqlTypeMapper("numeric",typeof(SqlDecimal),typeof(decimal)),
            new SqlTypeMapper("nvarchar", typeof(SqlChars), typeof(string)),
            new SqlTypeMapper("nvarchar(1)", typeof(SqlChars), typeof(char)),
            new SqlTypeMapper("nchar(1)", typeof(SqlChars), typeof(char)),
            new SqlTypeMapper("real", typeof(SqlSingle), typeof(float)),
            new SqlTypeMapper("rowversion", native: typeof(byte[])),
            new SqlTypeMapper("smallint",typeof(SqlInt16),typeof(short)),
            new SqlTypeMapper("smallmoney",typeof(SqlMoney),typeof(decimal)),
            new SqlTypeMapper("sql_variant", native: typeof(object)),
            new SqlTypeMapper("table"),
            new SqlTypeMapper("text" ,typeof(SqlString),typeof(string)),
            new SqlTypeMapper("time",native: typeof(System.TimeSpan)),
            new SqlTypeMapper("timestamp"),
            new SqlTypeMapper("tinyint",typeof(SqlByte),typeof(System.Byte)),
            new SqlTypeMapper("uniqueidentifier",typeof(SqlGuid),typeof(System.Guid)),
            new SqlTypeMapper("varbinary",typeof(SqlBytes),typeof(byte[])),

            new SqlTypeMapper("varbinary(1)",typeof(SqlBytes),typeof(byte)),
            new SqlTypeMapper("binary(1)",typeof(SqlBytes),typeof(byte)),

            new SqlTypeMapper("varchar",typeof(SqlString),typeof(string)),
            new SqlTypeMapper("xml",typeof(SqlXml),typeof(string)),


        };
    }
}
