using System;

namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// A document kept in a StorageDataContainer.
    /// </summary>
    [Serializable]
    public class Document
    {
    }
}
