/*
 * Maps .NET types to the Java type names written into generated Java source, and gives the .java
 * extension such files use. GetCodeType matches on the type's full name, so arrays are matched by
 * their bracketed name, such as System.Byte[].
 */
using System;

namespace Cymevio.Database.Logic.CodeFactory
{
	public class JavapCodeService : ICodeService
	{
		public JavapCodeService()
		{
		}
		#region ICodeService Members

		public string GetFileExtension
		{
			get
			{
				return ".java";
			}
		}

		public string GetCodeType(Type type)
		{
			switch (type.FullName)
			{
				case "System.String": 
					return "String";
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
					return "java.math.BigDecimal";
				case "System.Byte[]":
					return "java.sql.Blob";
				case "System.Byte":
					return "byte";
				case "System.Boolean":
					return "boolean";
				case "System.Single":
					return "float";
				case "System.DateTime":
					return "java.util.Date";
				// Unlisted types fall through to their .NET name, so System.Guid comes back as
				// "System.Guid"; a null type throws when FullName is read.
				default:
					return type.ToString();
			}
		}

		#endregion
	}
}
