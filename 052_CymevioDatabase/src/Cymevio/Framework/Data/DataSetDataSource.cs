namespace Cymevio.Framework.Data{
    using DataServicesViewer;
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Database.Query.MetaData;
    using Cymevio.FileSystem.Base.Client.Objects;
    using Cymevio.Framework.Data;
    using Newtonsoft.Json.Linq;
    using WordPressSharp;
}
