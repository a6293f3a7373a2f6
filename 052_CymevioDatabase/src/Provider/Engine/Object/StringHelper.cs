namespace Cymevio.Database.Provider.Engine.Object
{
    public static class StringHelper
    {
        /// <summary>
        /// The text between the first open character and the close character that matches it,
        /// skipping what stands between quote characters; "" when there is none.
        /// </summary>
        public static string Substring(string text, char open, char close, char quote)
        {
            int start = text.IndexOf(open), depth = 0;
            bool quoted = false;
            if (start < 0)
                return string.Empty;
            for (int i = start; i < text.Length; i++)
            {
                char c = text[i];
                if (c == quote)
                    quoted = !quoted;
                else if (!quoted && c == open)
                    depth++;
                else if (!quoted && c == close && --depth == 0)
                    return text.Substring(start + 1, i - start - 1);
            }
            return string.Empty;
        }
    }
}
