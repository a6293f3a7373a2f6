using System;

namespace Cymevio.Database.Query.Engine
{
    public static class TypeExtension
    {
        /// <summary>
        /// Finds a type by its full name in any loaded assembly; null when none has it.
        /// </summary>
        public static Type GetType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null)
                return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
