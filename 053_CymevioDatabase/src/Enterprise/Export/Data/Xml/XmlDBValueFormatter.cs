/*
 * Turns single cell values into XML text for export. CustomFormatValue handles string, int,
 * MySqlDateTime, DateTime and binary types and returns true for them. For any other type it
 * returns false with an empty result, which leaves the formatting to the base formatter.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
	public class XmlDBValueFormatter : BaseValueFormatter
	{
		/// <summary>
		/// Timestamp pattern with two fractional-second digits and the UTC offset, so a formatted
		/// value ends like ".25+02:00".
		/// </summary>
		private const string uniFormat = "yyyy-MM-dd'T'HH:mm:ss.ffzzz";

		private readonly UTF8Encoding encoding = new UTF8Encoding();

		public XmlDBValueFormatter(DatabaseProvider provider, DataExportOptions options) : base(provider, options)
		{
		}

		public override bool CustomFormatValue(object value, string tag, Type type, object defaultValue, bool lastField, out string result)
		{
            string retValue;
		    string s = value.ToString();

			if (type == stringType)
			{
                retValue = Convert.ToString(value, options.ExportCultureInfo);
                retValue = StringHelper(retValue);
                // At this step only '&' is turned into an entity, and that happens after
                // StringHelper has run.
                retValue = retValue.Replace("&", "&amp;");
			    retValue = FormatCell(type, retValue);
			    result = retValue;
                return true;

			}

		    if (type == intType)
		    {
                if (s.Length == 0)
                {
                    result = String.Empty;
                }

                result = s;
			    return true;
		    }

		    if (type.Name.Equals("MySqlDateTime"))
		    {
		        retValue = provider.ConvertValue(null, options.ExportCultureInfo, "", value);
		        result = retValue;
		        return true;
		    }

		    if (type == dateType)
		    {
		        DateTime dt;

                // DBNull is written as DateTime.MinValue in uniFormat, not as an empty string.
                if (value is DBNull)
		        {
		            dt = DateTime.MinValue;
		        }
		        else
		        {
		            dt = (DateTime) value;
                }

                retValue = (dt).ToString(uniFormat);
                result = retValue;
		        return true;
		    }

		    if (type == blobType)
            {
                // Values that are not byte[], including DBNull, produce an empty string.
                byte[] bb = value as byte[];

                if (bb != null)
                {
                    retValue = GetBase64BinaryString(bb);
                }
                else
                {
                    retValue = "";
                }

                result = retValue;
				return true;
			}

		    result = String.Empty;
		    return false;
		}

	    /// <summary>
	    /// Gets Base64 text by letting XmlSerializer write the array as a base64Binary element and
	    /// then cutting out the text between its tags. An empty array returns an empty string
	    /// before any serializing.
	    /// </summary>
	    public string GetBase64BinaryString(byte[] obj)
		{
			if (obj.Length == 0)
			{
				return String.Empty;
			}
			XmlSerializer ser = new XmlSerializer(typeof(byte[]));
			MemoryStream ms = new MemoryStream();
			ser.Serialize(ms, obj);
			byte[] tmp = ms.ToArray();
			ms.Close();
			ms.Dispose();
			string base64Binary = encoding.GetString(tmp);
			string begin = "<base64Binary>";
			string end = "</base64Binary>";
			int start = base64Binary.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
			int endIndex = base64Binary.IndexOf(end, StringComparison.Ordinal);
			return base64Binary.Substring(start, endIndex - start);
		}
	}
}
