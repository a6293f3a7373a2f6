using System.Text;

namespace Cymevio.Common.Util
{
    public static class HexEncoding
    {
        /// <summary>
        /// Two upper-case hex digits per byte, no prefix: { 0x0A, 0xFF } gives "0AFF".
        /// </summary>
        public static string ToString(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
    }
}
