/*
 * Two serializable collections, one of chart areas and one of chart data, that add lookup by Name
 * on top of the base collection.
 */
using System;
using Cymevio.Common.Collection;
using System.Xml.Serialization;

namespace Cymevio.ChartEx.Core {
    [Serializable()]
    public class ChartAreaCollection : BaseCollection<ChartAreaInfo> {
        #region Constructor
        public ChartAreaCollection() {
        }
        #endregion



        [XmlIgnore]
        public ChartAreaInfo this[string name] {
            // Scans the base collection's inner list in order. The first item whose Name equals
            // the key exactly (ordinal, case-sensitive) wins, and null comes back when none match,
            // so callers must check for null.
            get {
                foreach (ChartAreaInfo ci in innerList) {
                    if (ci.Name == name) {
                        return ci;
                    }
                }
                return null;
            }
        }
    }

    [Serializable()]
    public class ChartDataCollection : BaseCollection<ChartData> {

        [XmlIgnore]
        public ChartData this[string name] {
            get {
                foreach (ChartData ci in innerList) {
                    if (ci.Name == name) {
                        return ci;
                    }
                }
                return null;
            }
        }
    }
}
