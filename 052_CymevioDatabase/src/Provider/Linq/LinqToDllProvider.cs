using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Linq
{
    /// <summary>
    /// Objects of a .NET assembly queried with LINQ; the assembly is named by the connection
    /// string (Source) and is referenced when the scripts are compiled.
    /// </summary>
    public class LinqToDllProvider : ObjectDataProvider
    {
        public LinqToDllProvider()
        {
            ProviderType = ProviderType.LinqToDll;
            SupportDataEdit = false;
        }
    }
}

namespace Cymevio.Database.Provider.Connection
{
    /// <summary>
    /// Source=assembly or file;Database=...: the source a LINQ query runs on.
    /// </summary>
    public class LinqToXConnectionString : BaseConnectionInfo
    {
        public LinqToXConnectionString()
        {
        }

        public LinqToXConnectionString(string connectionString)
        {
            Init(connectionString);
        }

        /// <summary>
        /// Further assemblies the queries reference (References=a.dll|b.dll).
        /// </summary>
        public List<string> References { get; set; } = new List<string>();

        public override void Init(string conStr)
        {
            base.Init(conStr);
            References = SqlUtil.GetValue("References", SqlUtil.SplitToTokens(conStr))
                .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).Where(r => r.Length > 0).ToList();
        }

        public override string ToString()
        {
            var text = base.ToString();
            if (References.Count > 0)
                text += "References=" + string.Join("|", References) + ";";
            ConnectionString = text;
            return text;
        }
    }
}
