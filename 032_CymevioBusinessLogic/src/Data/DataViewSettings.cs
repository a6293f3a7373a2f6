/*
 * Serializable settings that add one Limit value, a short defaulting to 500, to what BaseSettings
 * carries.
 */
using System;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data; 

namespace Cymevio.Business.Logic.Data
{
    [Serializable]
    public class DataViewSettings : BaseSettings
    {
        private short limit = 500;

        public short Limit
        {
            get { return limit; }
            set { limit = value; }
        }
    }
}
