using System.Linq;
using System.Text;

namespace Cymevio.Common.Text
{
    /// <summary>
    /// The encodings the export and import dialogs offer, by list index; index 0 is UTF-8.
    /// </summary>
    public static class EncodingUtility
    {
        private static readonly Encoding[] encodings =
        {
            new UTF8Encoding(false), Encoding.Unicode, Encoding.BigEndianUnicode, Encoding.UTF32, Encoding.ASCII, Encoding.Default
        };

        public static string[] GetEncodingNames()
        {
            return encodings.Select(e => e.EncodingName).ToArray();
        }

        public static Encoding GetEncoding(int index)
        {
            return index >= 0 && index < encodings.Length ? encodings[index] : encodings[0];
        }
    }
}
