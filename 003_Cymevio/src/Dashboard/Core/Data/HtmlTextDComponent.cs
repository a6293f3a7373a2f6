/*
 * HTML text component whose constructor sets the title "MyTitle" and a one-heading sample HTML
 * page as its Content.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class HtmlTextDComponent : TextDComponent, IComponentBorder
    {
        public HtmlTextDComponent()
        {
            this.Title = "MyTitle";
            this.Content = "<html><body><h1><b>Hello World</b></h1></body></html>";
        }
    }

    public class HtmlTextComponentConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            //Sets the GetProperties method to be supported.
            return true;
        }

        /// <summary>
        /// Returns HtmlTextDComponent's property descriptors whatever value is passed in, so a
        /// property grid can expand such an object.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(HtmlTextDComponent));

        }
    }
}
