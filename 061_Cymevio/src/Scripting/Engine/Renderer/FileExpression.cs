/*
 * Parses text such as {report|format=csv|title=Sales} into Name "report", Format "csv" and Title
 * "Sales"; the constructor runs Parse once.
 */
using System;

namespace Cymevio.Scripting.Engine.Renderer
{
    public class FileExpression
    {
        public string Name = string.Empty;
        public string Format = string.Empty;
        public string Title = string.Empty;
        public FileExpression(string exp)
        {
            Parse(exp);
        }

        /// <summary>
        /// Empty input leaves all fields empty, and a later call overwrites Name but changes Format
        /// or Title only when its key appears. The trims run in a fixed order (trailing spaces,
        /// trailing quotes, trailing '}', leading '{'), so {a|title=B}" ends as a|title=B.
        /// </summary>
        public void Parse(string exp)
        {
            if (exp != string.Empty)
            {
                exp = exp.TrimEnd(' ');
                exp = exp.TrimEnd('\"');
                exp = exp.TrimEnd('}');
                exp = exp.TrimStart('{');

                string[] strs = exp.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                Name = strs[0];
                foreach (string s in strs)
                {
                    // Every part is checked here, the Name part included. Keys compare
                    // case-insensitively but must match exactly, and a part with a second '='
                    // splits into three pieces and is ignored.
                    string[] s1 = s.Split(new char[] { '=' });
                    if (s1.Length == 2)
                    {
                        if (s1[0].Equals("title", StringComparison.OrdinalIgnoreCase))
                        {
                            Title= s1[1].TrimEnd();
                        }
                        else if (s1[0].Equals("format", StringComparison.OrdinalIgnoreCase))
                        {
                            Format = s1[1].TrimEnd();
                        }
                    }
                }
            }
        }
    }
}
