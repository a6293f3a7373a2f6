/*
 * Exposes the keys of a delimited-text connection string as typed properties. A missing or empty
 * key reads as its default.
 */
using System.Data.Common;

namespace Cymevio.Database.Base.Definition
{
    /// <summary>
    /// Source=file;Encoding=utf-8;HasHeaders=True;Delimiter=,;Quote=": a delimited text file.
    /// </summary>
    public class CsvConnectionStringBuilder : DbConnectionStringBuilder
    {
        public CsvConnectionStringBuilder()
        {
        }

        public CsvConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        private string Get(string key, string dflt)
        {
            object value;
            // An empty value counts as absent and returns dflt.
            return TryGetValue(key, out value) && value.ToString().Length > 0 ? value.ToString() : dflt;
        }

        public string Source
        {
            get => Get("Source", string.Empty);
            set => this["Source"] = value;
        }

        public string Encoding
        {
            get => Get("Encoding", "utf-8");
            set => this["Encoding"] = value;
        }

        public bool HasHeaders
        {
            // Only the exact text "True" reads as true. Any other text, such as "true", reads as
            // false.
            get => Get("HasHeaders", "True") == "True";
            set => this["HasHeaders"] = value.ToString();
        }

        public char Delimiter
        {
            // A tab is stored as the two characters backslash and t. Any other value yields its
            // first character, for example ";" gives ';'.
            get => Get("Delimiter", ",") == "\\t" ? '\t' : Get("Delimiter", ",")[0];
            set => this["Delimiter"] = value == '\t' ? "\\t" : value.ToString();
        }

        public char Quote
        {
            get => Get("Quote", "\"")[0];
            set => this["Quote"] = value.ToString();
        }
    }
}
