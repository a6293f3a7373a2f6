namespace Cymevio.Framework.Data{
    using DataServicesViewer;
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Framework.Data;
    using Newtonsoft.Json.Linq;
    using WordPressSharp;
}
