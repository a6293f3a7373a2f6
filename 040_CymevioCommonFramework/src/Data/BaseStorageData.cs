using System;

namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// Settings kept by a StorageManager under a fixed Id of their own.
    /// </summary>
    [Serializable]
    public class BaseStorageData
    {
        public Guid Id { get; set; }
    }
}
