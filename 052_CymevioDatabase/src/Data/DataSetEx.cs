using System;
using System.ComponentModel;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Data
{
    /// <summary>
    /// A DataSet that remembers the provider it was read through, the file it was loaded from and
    /// the project item it belongs to.
    /// </summary>
    [Serializable]
    public class DataSetEx : DataSet
    {
        public DataSetEx()
        {
        }

        public DataSetEx(string dataSetName) : base(dataSetName)
        {
        }

        [NonSerialized]
        private DatabaseProvider provider;

        public DatabaseProvider Provider
        {
            get => provider;
            set => provider = value;
        }

        public string FileName { get; set; } = string.Empty;

        // Kept out of a saved schema, which could not be read back into an object.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag { get; set; }
    }
}
