/*
 * Concrete text item kept in the dashboard's Items list, together with a type converter that lets
 * a property grid expand a value into the properties of TextDComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Cymevio.Dashboard.Core.Data
{
	public class TextDComponent : TextComponent
	{
		public TextDComponent()
		{
		}
	}

	public class TextDComponentConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true; //indicates that this object has properties
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
			object value, Attribute[] attributes)
		{
			// Ignores the value and the attributes filter and always describes the properties of
			// the TextDComponent type.
			return TypeDescriptor.GetProperties(typeof(TextDComponent));
		}
	}
}
