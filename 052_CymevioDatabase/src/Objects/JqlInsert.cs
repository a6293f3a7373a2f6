/*
 * Splits an insert statement at its first brace or bracket into the target name (ObjectName) and
 * the JSON text (Body), accepting both the "db.name.insert(...)" form and the "INSERT INTO name
 * ..." form.
 */
using System;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// An insert of documents, "INSERT INTO name {json}" or "db.name.insert({json})": the target
    /// (ObjectName) and the JSON document or array (Body).
    /// </summary>
    public class JqlInsert
    {
        public string ObjectName { get; private set; } = string.Empty;

        public string Body { get; private set; } = string.Empty;

        public void Init(string statement)
        {
            var s = (statement ?? string.Empty).Trim().TrimEnd(';').Trim();
            // The first brace or bracket starts the body; without one the whole text is the head
            // and Body stays empty.
            int json = s.IndexOfAny(new[] { '{', '[' });
            var head = json < 0 ? s : s.Substring(0, json);
            Body = json < 0 ? string.Empty : s.Substring(json);
            if (head.StartsWith("db.", StringComparison.OrdinalIgnoreCase))
            {
                // For "db.orders.insert({...})" the head is "db.orders.insert(", so parts[0] is
                // "orders", and the call's closing parenthesis is cut from the body.
                var parts = head.Substring(3).Split('.');
                ObjectName = parts[0];
                if (Body.EndsWith(")", StringComparison.Ordinal))
                    Body = Body.Substring(0, Body.Length - 1).TrimEnd();
            }
            else
            {
                var words = head.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                int into = Array.FindIndex(words, w => w.Equals("INTO", StringComparison.OrdinalIgnoreCase));
                // The name is the word after INTO; with no INTO, or nothing after it, ObjectName
                // is empty.
                ObjectName = into >= 0 && into + 1 < words.Length ? words[into + 1] : string.Empty;
            }
        }
    }
}
