/*
 * Attribute that records a designer Type, which can be read back through the Designer property.
 */
using System;

namespace Cymevio.Dashboard.Core
{
    public class DesignerAttribute : Attribute
    {
        public DesignerAttribute(string name, Type designer)
        {
            Designer = designer;
        }

        public Type Designer
        {
            get;
            set;
        }
    }
}
