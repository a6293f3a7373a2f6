/*
 * Serializable enumeration of project item kinds; its zero default is Folder, while None is 5.
 */
namespace Cymevio.Framework.Data{
    using DataServicesViewer;
    using Cymevio.Database.Provider.Data.Client;
    using Cymevio.Database.Provider.Data.Common;
    using Newtonsoft.Json.Linq;
    using System;
    using System.IO;

    [Serializable]
    public enum ProjectItemType
    {
        Folder = 0,
        File = 1,
        SQLFile = 2,
        Connection = 3,
        Report = 4,
        None = 5,
    }
}
