/*
 * Supplies the C# details for code generation: the extension given to generated files and the C#
 * spelling of a runtime type's name.
 */
using System;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CSharpCodeService : ICodeService
    {
        #region ICodeService Members

        public string GetFileExtension
        {
            get { return ".cs"; }
        }

        public string GetCodeType(Type type)
        {
            // The match is on the exact full type name, so System.Int32 gives "int" and
            // System.Byte[] gives "byte[]". Nullable and generic types have other full names, so
            // they fall through to the default.
            switch (type.FullName)
            {
                case "System.String":
                    return "string";
                case "System.Int16":
                    return "short";
                case "System.Int32":
                    return "int";
                case "System.Int64":
                    return "long";
                case "System.Double":
                    return "double";
                case "System.Float":
                    return "float";
                case "System.Decimal":
                    return "decimal";
                case "System.Byte[]":
                    return "byte[]";
                case "System.Byte":
                    return "byte";
                case "System.Boolean":
                    return "bool";
                case "System.Single":
                    return "float";
                case "System.DateTime":
                    return "DateTime";
                // Any type not listed, for example System.Guid, is returned as its Type.ToString()
                // text.
                default:
                    return type.ToString();
            }
        }

        #endregion
    }
}
