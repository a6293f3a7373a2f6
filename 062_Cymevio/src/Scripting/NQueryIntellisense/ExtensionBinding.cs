using System;
using NQuery.Runtime;

namespace Cymevio.Scripting.NQueryIntellisense
{
    /// <summary>
    /// An extension class as a name the query editor's IntelliSense offers ("ext.Name...").
    /// </summary>
    public class ExtensionBinding : Binding
    {
        public ExtensionBinding(string name, Type type, object instance, bool isStatic)
        {
            Name = name;
            Type = type;
            Instance = instance;
            IsStatic = isStatic;
        }

        public string Name { get; }

        public Type Type { get; }

        public object Instance { get; }

        public bool IsStatic { get; }
    }
}
