namespace Cymevio.Database.Provider.Amozon{
    using Amazon;
    using Amazon.Runtime;
    using Amazon.SimpleDB;
    using Amazon.SimpleDB.Model;
    using Cymevio.Database.Data.Query;
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Database.Query;
    using Cymevio.Common.Data;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Objects;
using System.Data.Common;
using System.Security;
using Cymevio.Database.Provider.Data.Client;
using ADODB;
using Cymevio.Database.Objects.Connection;
using Newtonsoft.Json.Linq;

}
