using System;
using System.Reflection;

namespace Cymevio.Database.Engine.Reporting
{
    /// <summary>
    /// Base of the generated report definitions; subclasses release what they hold in Dispose(bool).
    /// </summary>
    public abstract class ReportDocument : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public static class StringEnumerator
    {
        /// <summary>
        /// The text of the member's StringValue attribute, else the member's name.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attr = field != null ? field.GetCustomAttribute<StringValueAttribute>() : null;
            return attr != null ? attr.Value : value.ToString();
        }
    }
}
