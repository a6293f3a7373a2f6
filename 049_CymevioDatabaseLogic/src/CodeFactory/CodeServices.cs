/*
 * Maps .NET types to the type names of the target language of generated code, with one
 * ICodeService per language that also gives the file extension. The Python and PHP services switch
 * on Type.GetTypeCode, so an enum maps through its underlying integer type. A Nullable such as
 * int? reports TypeCode.Object and falls through to the final check after the switch.
 */
using System;

namespace Cymevio.Database.Logic.CodeFactory
{
    // The Java service: JavapCodeService under the name CodeServiceFactory uses.
    public class JavaCodeService : JavapCodeService
    {
    }

    public class PythonCodeService : ICodeService
    {
        public string GetFileExtension
        {
            get { return ".py"; }
        }

        /// <summary>
        /// For example, typeof(DateTime) gives "datetime.datetime" and typeof(int?) gives "object".
        /// Char becomes "str" together with String.
        /// </summary>
        public string GetCodeType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    return "str";
                case TypeCode.Boolean:
                    return "bool";
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return "int";
                case TypeCode.Single:
                case TypeCode.Double:
                    return "float";
                case TypeCode.Decimal:
                    return "decimal.Decimal";
                case TypeCode.DateTime:
                    return "datetime.datetime";
            }
            // byte[] reports TypeCode.Object, so it can only be recognised here, after the switch.
            return type == typeof(byte[]) ? "bytes" : "object";
        }
    }

    public class PhpCodeService : ICodeService
    {
        public string GetFileExtension
        {
            get { return ".php"; }
        }

        public string GetCodeType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return "bool";
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return "int";
                case TypeCode.Single:
                case TypeCode.Double:
                // Decimal shares "float" with the binary floating types.
                case TypeCode.Decimal:
                    return "float";
                case TypeCode.DateTime:
                    return "DateTime";
            }
            // Only object itself becomes "mixed". Every other unmatched type becomes "string",
            // including String, Char, Guid and byte[].
            return type == typeof(object) ? "mixed" : "string";
        }
    }

    /// <summary>
    /// Used for languages without their own service (Ruby): plain text with the .NET type names.
    /// </summary>
    public class CommonCodeService : ICodeService
    {
        public string GetFileExtension
        {
            get { return ".txt"; }
        }

        public string GetCodeType(Type type)
        {
            // Gives the short name without the namespace, for example "Int32" or "List`1".
            return type.Name;
        }
    }
}
