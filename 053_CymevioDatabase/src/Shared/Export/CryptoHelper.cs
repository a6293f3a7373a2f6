/*
 * Static helpers that turn bytes into text. They produce a "0x"-prefixed upper-case hex string, a
 * random string of letters and digits from a cryptographic generator, and lower-case hex digests
 * of SHA-1, SHA-256 and SHA-512 over UTF-8 text or raw bytes.
 */
namespace Cymevio.Database.Shared.Export
{
    using Cymevio.Common.Framework;
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class CryptoHelper
    {
        public static string ConvertByteArrayToHexString(byte[] ba)
        {
            if (ba == null || ba.Length == 0)
            {
                return "";
            }

            // Two hex digits per byte plus two for the prefix, e.g. three bytes need eight
            // characters.
            char[] c = new char[ba.Length * (2) + 2];

            c[0] = '0';
            c[1] = 'x';
            byte b;
            int bi = 0, si = 2;

            while (bi < ba.Length)
            {
                b = (byte)(ba[bi] >> 4);
                // Nibbles above 9 map to 'A'-'F' and the rest to '0'-'9', so { 0x0A, 0xFF }
                // becomes "0x0AFF".
                c[si] = (char)(b > 9 ? b + 0x37 : b + 0x30);
                b = (byte)(ba[bi] & 0xF);
                c[++si] = (char)(b > 9 ? b + 0x37 : b + 0x30);
                bi++;
                si++;
            }

            return new string(c);
        }

        public static string RandomString(int size)
        {
            // Ten spare bytes leave room for the '/', '+' and '=' characters that are stripped
            // below before the string is cut to size characters.
            byte[] ba = new byte[size + 10];
            RandomNumberGenerator.Create().GetBytes(ba);

            return Convert.ToBase64String(ba).Replace("/", string.Empty)
                                             .Replace("+", string.Empty)
                                             .Replace("=", string.Empty)
                                             .Remove(size);
        }

        /// <summary>
        ///  generate SHA-1 hash
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Sha128Hash(string input)
        {
            var hasher = new SHA1CryptoServiceProvider();
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);

            // Hex pairs are joined without dashes and lowered, giving 40 characters for SHA-1; the
            // SHA-256 and SHA-512 methods give 64 and 128.
            return BitConverter.ToString(hasher.ComputeHash(inputBytes)).Replace("-", "").ToLower();
        }

        public static string Sha256Hash(string input)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            return Sha256Hash(inputBytes);
        }

        public static string Sha256Hash(byte[] ba)
        {
            var hasher = new SHA256Managed();
            return BitConverter.ToString(hasher.ComputeHash(ba)).Replace("-", "").ToLower();
        }

        public static string Sha512Hash(string input)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            var hasher = new SHA512Managed();

            return BitConverter.ToString(hasher.ComputeHash(inputBytes)).Replace("-", "").ToLower();
        }
    }
}
