/*
 * Property-change arguments that also carry the changed value as text, new and old; the
 * single-argument constructor leaves both null.
 */
using System.ComponentModel;

namespace Cymevio.Database.Provider
{
    public class ConnectionPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public string NewValue;
        public string OldValue;

        public ConnectionPropertyChangedEventArgs(string propName) : base(propName)
        {
        }

        public ConnectionPropertyChangedEventArgs(string propName, string newValue, string oldValue) : base(propName)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }
    }
}
