/*
 * Store settings kept through the storage service: the last used URL and a list of store URLs. The
 * constructor sets Id from IdStr, and StoreContainer looks the settings up by that id.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Business.Logic.Project.Management
{
    [Serializable, XmlRoot("StoreSettings")]
    public class StoreSettings : BaseStorageData
    {
        public string LastUsedUrl { get; set; } = string.Empty;

        public static string IdStr = "2b543d67-2f6e-4635-a1e5-c11c85130c11";
        public ObservableCollection<string> StoreList { get; set; } = new ObservableCollection<string>();
        public StoreSettings()
        {
            base.Id = new Guid(IdStr);
        }
    }
}
