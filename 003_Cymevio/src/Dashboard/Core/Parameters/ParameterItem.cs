/*
 * Describes one dashboard parameter: name, id, default value, type, width, length and value
 * format. The strings start empty and the sizes start at zero.
 */
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Dashboard.Core.Parameters
{
    public class ParameterItem
    {
        private ParameterType parameterType;
        private string _valueFormat = string.Empty;
        private string name = string.Empty;
        private string _Id = string.Empty;
        private string defaultValue = string.Empty;

        public ParameterItem()
        {
            Length = 0;
            Width = 0;
        }

        public string Name
        {
            get { return name; }
            set
            {

                // Setting Name copies it into Id only while Id is still empty. An item first named
                // "Year" gets the Id "Year", and a later rename keeps that Id.
                name = value;
                if (Id == string.Empty)
                {
                    Id = name;
                }
            }
        }

        public string Id { get { return _Id; } set { _Id = value; } }

        public string DefaultValue
        { get { return defaultValue; } set { defaultValue = value; } }

        public ParameterType ParameterType { get { return parameterType; } set { parameterType = value; } }

        public int Width { get; set; }

        public int Length { get; set; }

        public string ValueFormat { get { return _valueFormat; } set { _valueFormat = value; } }
    }
}
