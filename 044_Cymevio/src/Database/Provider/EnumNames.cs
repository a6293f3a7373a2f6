using System;
using System.Linq;
using System.Reflection;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Where several names of an enum share one value (ProviderType's MySQL and MSMySql), ToString may give any of
    /// them: the name the code shows, stores and compares is the one declared first.
    /// </summary>
    public static class EnumNames
    {
        public static string FirstName(this Enum value)
        {
            var field = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.GetValue(null).Equals(value));
            return field != null ? field.Name : value.ToString();
        }
    }
}
