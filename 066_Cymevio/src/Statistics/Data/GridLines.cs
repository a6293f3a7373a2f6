using System.Xml.Serialization;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Data;
using Cymevio.Common.Data.Model.Base;
using Cymevio.Common.Data.Object;
using Cymevio.Common.Utility;
using Cymevio.Common.Utility.Xml;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Data.Schema;
using Cymevio.Object.Library.Storage;

namespace Cymevio.Statistics.Data
{
    /// <summary>
    /// Same members as GridLines in Cymevio.Table.Core.Data, but the two are distinct types that
    /// need a cast between them.
    /// </summary>
    public enum GridLines
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
