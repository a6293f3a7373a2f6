using System.Text;

namespace Cymevio.Base
{
    /// <summary>
    /// Builds "Key=Value;Key=Value" connection strings in the order the values are added.
    /// </summary>
    public class ConnectionStringBuilder
    {
        private readonly StringBuilder sb = new StringBuilder();

        public void Add(string key, string value)
        {
            if (sb.Length > 0)
                sb.Append(';');
            sb.Append(key).Append('=').Append(value);
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }
}
