/*
 * Holds a serializable maximum record count for a data view.
 */
using Cymevio.Common.Framework.Data;
using System;
using System.Xml.Serialization;

namespace Cymevio.Business.Logic.Data.Settings
{
    [Serializable]
    public class DataViewSettings : BaseSettings
    {
        /// <summary>
        /// 最大记录数
        /// </summary>
        public short Limit
        {
            get { return limit; }
            set { limit = value; }
        }
        /// <summary>
        /// Defaults to 500; the setter applies no range check.
        /// </summary>
        private short limit = 500;
    }
}
