using System;

namespace Cymevio.Database.Provider.Util
{
    /// <summary>
    /// A SQL type name with its System.Data.SqlTypes wrapper and its .NET type (either may be
    /// unknown).
    /// </summary>
    public class SqlTypeMapper
    {
        public SqlTypeMapper(string name, Type sqlType = null, Type native = null)
        {
            Name = name;
            SqlType = sqlType;
            NativeType = native;
        }

        public string Name { get; }

        public Type SqlType { get; }

        public Type NativeType { get; }
    }
}
