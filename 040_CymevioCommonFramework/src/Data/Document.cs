using System;

namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// An entry of a StorageDataContainer: the XML of one BaseStorageData under its Id.
    /// </summary>
    [Serializable]
    public class Document
    {
        public Guid Id { get; set; }
        public string Data { get; set; } = string.Empty;
    }
}
