/*
 * Serializable wrapper around a list of Document items, which starts as an empty list rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace Cymevio.Common.Framework.Data
{
    [Serializable]
    public class StorageDataContainer
    {
        public StorageDataContainer()
        {
        }

        public List<Document> Items { get; set; } = new List<Document>();
    }
}
