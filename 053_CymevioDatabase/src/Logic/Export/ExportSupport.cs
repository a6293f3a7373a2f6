/*
 * Turns single cell values into the text an export writes. BaseValueFormatter.FormatValue picks a
 * rendering by column type and then passes the text to FormatCell. The renderings are NULL text,
 * quoted and escaped strings, numbers in the given culture, blobs as hex or raw characters, and
 * dates and other values through the provider's ConvertValue. FormatValueHtml does a similar job
 * for HTML cells. Quoting and escaping are off in the base class; BaseSqlValueFormatter turns both
 * on, escapes per provider and wraps Oracle dates in TO_DATE.
 */
using System;
using System.Globalization;
using System.Text;
using Cymevio.Common;
using System.Windows.Forms;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Cymevio.Database.Shared.Export;
using Cymevio.Database.Shared;
using Newtonsoft.Json;
using Cymevio.Common.Log;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Formats values as SQL literals: strings are quoted and escaped, so the text it's becomes
    /// 'it''s' on every provider.
    /// </summary>
    public class BaseSqlValueFormatter : BaseValueFormatter
    {

        public BaseSqlValueFormatter(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            wrapStringWithSingleQuote=true;
            escapeStringSequence=true;

        }
        /// <summary>
        /// Runs on the text FormatValue built. Only Oracle providers change anything, and only for
        /// DateTime columns, whose text is put inside a TO_DATE call with the yyyy/mm/dd hh24:mi:ss
        /// mask; every other case comes back unchanged.
        /// </summary>
        public override string FormatCell(Type type, string str)
        {

            // convertValue for oracle

            if (provider.ProviderType == ProviderType.Oracle)
            {
                if (type == BaseValueFormatter.dateType)
                {
                    return "TO_DATE('" + str + "', 'yyyy/mm/dd hh24:mi:ss')";
                }
            }
            return str;
        }


        /// <summary>
        /// Escapes the string one character at a time through EscapeSqlString; an empty string
        /// gives an empty result.
        /// </summary>
        public override string EscapeStringSequence(string data)
        {
            StringBuilder sb = new StringBuilder();
            string str = data;
            foreach (char ch in str)
            {
                EscapeSqlString(sb, ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Outside MySQL only the single quote reaches the switch, so it is doubled and every other
        /// character passes through as is. For MySQL every character goes through the switch: a
        /// backslash becomes two backslashes, and a line feed becomes a backslash followed by n.
        /// Carriage return, backspace and double quote also get backslash escapes, and the single
        /// quote is still doubled.
        /// </summary>
        public override void EscapeSqlString(StringBuilder sb, char c)
        {
            // Backslash escapes are MySQL's; the other engines read a backslash as itself.
            if (c != '\'' && !(provider is Cymevio.Database.Provider.MySQL.MySQLProvider))
            {
                sb.Append(c);
                return;
            }
            switch (c)
            {
                case '\\':
                    sb.AppendFormat("\\\\");
                    break;

                case '\r':
                    sb.AppendFormat("\\r");
                    break;

                case '\n':
                    sb.AppendFormat("\\n");
                    break;

                case '\b':
                    sb.AppendFormat("\\b");
                    break;

                case '\"':
                    sb.AppendFormat("\\\"");
                    break;

                case '\'':
                    sb.AppendFormat("''");
                    break;

                default:
                    sb.Append(c);
                    break;
            }
        }
    }

    /// <summary>
    /// Base formatter for export cells. With both flags false, as they are here, strings are
    /// written as they are, with no quotes and no escaping. Subclasses set the flags and override
    /// the virtual hooks.
    /// </summary>
    public class BaseValueFormatter
    {
        protected static readonly Type stringType = typeof(string);
        protected static readonly Type intType = typeof(int);
        protected static readonly Type shortType = typeof(short);
        protected static readonly Type longType = typeof(long);
        protected static readonly Type decimalType = typeof(decimal);
        protected static readonly Type doubleType = typeof(double);
        protected static readonly Type floatType = typeof(float);
        protected static readonly Type boolType = typeof(bool);
        protected static readonly Type blobType = typeof(byte[]);
        public static readonly Type dateType = typeof(DateTime);
        public static readonly Type timeSpanType = typeof(TimeSpan);

        /// <summary>
        /// When set, FormatValue puts single quotes around strings, dates, time spans, Guids not in
        /// binary(16) columns, BinaryChar blobs and provider-converted values. Numbers, booleans,
        /// hex blobs and NULL are left unquoted.
        /// </summary>
        public bool wrapStringWithSingleQuote;
        /// <summary>
        /// When set, FormatValue passes string values through EscapeStringSequence before quoting
        /// them.
        /// </summary>
        public bool escapeStringSequence;

        protected DatabaseProvider provider;
        public DataExportOptions options;

        /// <summary>
        /// Built once in the static constructor and shared by all instances: '.' as decimal
        /// separator and no group separator, so 1234.5 formatted with N gives 1234.50 instead of
        /// 1,234.50.
        /// </summary>
        private static NumberFormatInfo _numberFormatInfo;

        public static NumberFormatInfo NumberFormat
        {
            get
            {
                return _numberFormatInfo;
            }
        }

        /// <summary>
        /// Supplies '-' for the / placeholder and ':' for the : placeholder in custom date formats.
        /// </summary>
        private static DateTimeFormatInfo _dateFormatInfo;
        public static DateTimeFormatInfo DateTimeFormat
        {
            get
            {
                return _dateFormatInfo;
            }
        }
        public string DBNULLValue = "NULL";
        public string encloser = "'";
        public string seperator = ",";
        /// <summary>
        /// FormatValue reads this field, not options.BlobExportMode; the constructor leaves it at
        /// HexString.
        /// </summary>
        public BlobDataExportMode BlobExportMode = BlobDataExportMode.HexString;
        private CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        static BaseValueFormatter()
        {
            // initialize number format
            _numberFormatInfo = new NumberFormatInfo();
            _numberFormatInfo.NumberDecimalSeparator = ".";
            _numberFormatInfo.NumberGroupSeparator = string.Empty;

            // initialize datetime format
            _dateFormatInfo = new DateTimeFormatInfo();
            _dateFormatInfo.DateSeparator = "-";
            _dateFormatInfo.TimeSeparator = ":";
        }

        public BaseValueFormatter(DatabaseProvider provider, DataExportOptions options)
        {
            this.provider = provider;
            this.options = options;
        }

        public void SetDelimeters(string sep, string enc)
        {
            this.seperator = sep;
            this.encloser = enc;
        }

        /// <summary>
        /// Apply special format to a string,
        /// for example, convert to date or convert to number
        /// </summary>
        /// <param name="type">format type: "Date"|"Number"</param>
        /// <param name="str">source string</param>
        /// <returns>formatted string</returns>

        public virtual string FormatCell(Type type, string str)
        {
            return str;
        }

        /// <summary>
        /// value must not be null, because ToString is called first; DBNull gives an empty string.
        /// Strings are HTML-encoded and empty booleans fall back to defaultValue. Byte arrays
        /// become hex, and a blob-column value that is not an array becomes DBNULLValue. Any other
        /// empty text becomes &amp;nbsp; so the cell is not left blank.
        /// </summary>
        public virtual string FormatValueHtml(object value, string tag, Type type, object defaultValue)
        {
            string val = value.ToString();

            if (type == stringType)
                return System.Net.WebUtility.HtmlEncode(val);
            if (type == boolType)
            {
                if (val.Length == 0)
                    val = defaultValue.ToString();
                return val;
            }
            if (type == blobType)
            {
                if (value is byte[])
                    val = Cymevio.Common.Util.HexEncoding.ToString((byte[])value);
                else
                    val = DBNULLValue;
                return val;
            }
            if (val.Length == 0)
                val = "&nbsp;";
            return val;
        }

        /// <summary>
        /// type is the column type, but short, int, long, double, decimal and float values are
        /// unboxed with an exact cast, so the boxed value must be of that same type or an
        /// InvalidCastException is thrown. Unsigned integers, byte and sbyte are matched on the
        /// value itself. All numbers are formatted with the cultureInfo argument.
        /// </summary>
        public virtual string FormatValue(DbColumn dbocol, object ob, string tag, Type type, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
            StringBuilder sb = new StringBuilder();
            // NULL is written bare as DBNULLValue, never quoted, whatever the column type.
            if (ob == null || ob is DBNull)
            {
                sb.Append(DBNULLValue);
            }
            else if (type == stringType)
            {
                string val = (string)ob;

                if (escapeStringSequence)
                    val = EscapeStringSequence(val);
                if (wrapStringWithSingleQuote)
                    sb.AppendFormat("'");
                sb.Append(val);
                if (wrapStringWithSingleQuote)
                    sb.AppendFormat("'");
            }
            else
            {
                if (type == boolType)
                    sb.AppendFormat(Convert.ToInt32(ob).ToString());

                else if (type == blobType)
                {
                    // An empty byte array returns at once, as '' or as an empty string, and skips
                    // FormatCell.
                    if (((byte[])ob).Length == 0)
                    {
							
                        if (wrapStringWithSingleQuote)
                        {
                            return ("''");
                        }
                        return ("");
                    }
                    // HexString output is never quoted. BinaryChar maps each byte to the char with
                    // the same code and escapes it like a string character, so a byte equal to the
                    // single quote's code comes out doubled under the SQL formatter.
                    if (BlobExportMode == BlobDataExportMode.HexString)
                    {
                        string val = HexEncoding.ToString((byte[])ob);
                        sb.AppendFormat(val);
                    }
                    else if (BlobExportMode == BlobDataExportMode.BinaryChar)
                    {
                        if (wrapStringWithSingleQuote)
                            sb.Append("'");
                        foreach (byte b in (byte[])ob)
                        {
                            char ch = (char)b;
                            EscapeSqlString(sb, ch);
                        }
                        if (wrapStringWithSingleQuote)
                            sb.Append("'");
                    }
                }
                else if (type == shortType)
                    sb.AppendFormat("{0}", ((short)ob).ToString(cultureInfo));
                else if (type == intType)
                {
                    sb.AppendFormat("{0}", ((int)ob).ToString(cultureInfo));
                }
                else if (type == longType)
                    sb.AppendFormat("{0}", ((long)ob).ToString(cultureInfo));
                else if (ob is ushort)
                    sb.AppendFormat("{0}", ((ushort)ob).ToString(cultureInfo));
                else if (ob is uint)
                    sb.AppendFormat("{0}", ((uint)ob).ToString(cultureInfo));
                else if (ob is ulong)
                    sb.AppendFormat("{0}", ((ulong)ob).ToString(cultureInfo));
                else if (type == doubleType)
                    sb.AppendFormat("{0}", ((double)ob).ToString(cultureInfo));
                else if (type == decimalType)
                    sb.AppendFormat("{0}", ((decimal)ob).ToString(cultureInfo));
                else if (type == floatType)
                    sb.AppendFormat("{0}", ((float)ob).ToString(cultureInfo));
                else if (ob is System.Byte)
                    sb.AppendFormat("{0}", ((byte)ob).ToString(cultureInfo));
                else if (ob is System.SByte)
                    sb.AppendFormat("{0}", ((sbyte)ob).ToString(cultureInfo));
                else if (type == timeSpanType)
                {
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");

                    // Time spans, dates and unmatched types take their text from the provider,
                    // which gets the column, culture and date format.
                    string val = provider.ConvertValue(dbocol,cultureInfo, dateTimeFormat, ob);
                    sb.Append(val);
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");
                }
                else if (type == dateType)
                {
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");

                    string val = provider.ConvertValue(dbocol, cultureInfo, dateTimeFormat, ob);
                    sb.Append(val);
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");
                }
                else if (ob is Guid)
                {
                    // binary(16) columns get the Guid's ToByteArray bytes as unquoted hex, in that
                    // method's byte order. Every other column, char(36) included, gets the
                    // 36-character hyphenated text, quoted when the flag is set.
                    if (dbocol != null && dbocol.ColumnTypeName == "binary(16)")
                    {
                        sb.Append(CryptoHelper.ConvertByteArrayToHexString(((Guid)ob).ToByteArray()));
                    }
                    else if (dbocol != null && dbocol.ColumnTypeName == "char(36)")
                    {
                        if (wrapStringWithSingleQuote)
                            sb.AppendFormat("'");
                        sb.Append(ob);
                        if (wrapStringWithSingleQuote)
                            sb.AppendFormat("'");
                    }
                    else
                    {
                        if (wrapStringWithSingleQuote)
                            sb.AppendFormat("'");

                        sb.Append(ob);
                        if (wrapStringWithSingleQuote)
                            sb.AppendFormat("'");
                    }

                }
                else
                {
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");

                    string val = provider.ConvertValue(dbocol,cultureInfo, dateTimeFormat, ob);
                    sb.Append(val);
                    if (wrapStringWithSingleQuote)
                        sb.AppendFormat("'");
                }
            }
            string str = sb.ToString();
            return FormatCell(type, str);
        }

        /// <summary>
        /// Default hook that handles nothing: it returns false with an empty result.
        /// </summary>
        public virtual bool CustomFormatValue(object value, string tag, Type type, object defaultValue, bool lastField, out string result)
        {
            result = "";
            return false;
        }

        /// <summary>
        /// Puts a backslash before each single quote, double quote and semicolon. Each search
        /// restarts two places on, past the inserted backslash and the character itself, so nothing
        /// is escaped twice: a'b;c becomes a\'b\;c. Backslashes already in the text are left alone.
        /// </summary>
        public virtual string StringHelper(string str)
        {
            int pos;
            pos = str.IndexOf('\'');
            while (pos != -1)
            {
                str = str.Insert(pos, "\\");
                pos = str.IndexOf('\'', pos + 2);
            }
            pos = str.IndexOf('"');
            while (pos != -1)
            {
                str = str.Insert(pos, "\\");
                pos = str.IndexOf('"', pos + 2);
            }
            pos = str.IndexOf(';');
            while (pos != -1)
            {
                str = str.Insert(pos, "\\");
                pos = str.IndexOf(';', pos + 2);
            }
            return str;
        }

        public virtual string EscapeStringSequence(string text)
        {
            return text;
        }

        public virtual void EscapeSqlString(StringBuilder sb, char c)
        {
            sb.Append(c);
        }
    }
}
