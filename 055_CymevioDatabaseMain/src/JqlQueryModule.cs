/*
 * Defines the NO-SQL query editor module. The constructor fixes its menu placement, icons, file
 * filter and the providers it serves. OnClick fills a freshly opened editor with a welcome text, a
 * provider-specific sample query and a syntax-highlighting mode. GetTitle names each new editor
 * tab from a counter it shares with SQLQueryModule.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.MasterDetailView.Module;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using System.IO;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
    public class JqlQueryModule : BaseModule
    {
        public const string File_Filter = "NO-SQL(JQL) Script (*.jql)|*.jql| All files (*.*)|*.*";
        public const string File_Extension = ".jql";

        /// <summary>
        /// Welcome text placed at the top of each new editor. It is built once in the constructor,
        /// and every line of it starts with "--".
        /// </summary>
        private string demo = "";

        public JqlQueryModule()
        {
            IsFree = false;
            Name = "JqlQueryModule";
            Title = "NO-SQL Query";
            TitleShort = "NO-SQL Query";
            Tooltip = "Extended NO-SQL(JQL) Query";
            ModuleName = "NOSQLQuery";
            RibbonBarName = "Query";
            RibbonMenuName = "HOME";
            SupportedProviderTypes.Add(ProviderType.GRAPHQL);
            SupportedProviderTypes.Add(ProviderType.MONGODB);
            SupportedProviderTypes.Add(ProviderType.AWS_DYNAMODB);
            SupportedProviderTypes.Add(ProviderType.ARANGODB);
            SupportedProviderTypes.Add(ProviderType.REDIS);
            SupportedProviderTypes.Add(ProviderType.NEO4J);
            ControlType = typeof(JsonQueryControlWpf);
            DataType = typeof(String);
            Priority = 600;
            BeginGroup = false;
            ConnectionRequired = true;
            CanAddMore = true;
            UniqueTabName = true;
            Filter = File_Filter;
            FileExtensions = File_Extension;

            SmallIcon = ImageLib.Jql16;
            ItemIcon = ImageLib.Jql16;
            LargeIcon = ImageLibZip.GetResource("JQLScript", 32);
            ProjectStorage = true;

            demo = "-- Welcome to NOSQL query editor. Use the power of query extensions and get more from your db." + Environment.NewLine
               + "-- You can execute your NoSQL (MongoDB, Neo4J, ArangoDB, AWS DynamoDB, GraphQL etc.) specific queries" + Environment.NewLine
               +"-- var _cusid = 1033;" + Environment.NewLine
               +"-- var _result = db.test.Find({\"cusid\":@_cusid});" + Environment.NewLine
               +"-- ext.DataTable.WriteToXml(@_result, \"Result\", \"D:\\Result.xml\");" + Environment.NewLine;
        }





        public override bool OnClick(Object sender, object obj)
        {

            IApplicationService appService = sender as IApplicationService;
            // Returns false and leaves the editor untouched when obj is not a SqlQueryControlWpf.
            // sender is expected to be an IApplicationService, because its SharedPath is read
            // below.
            var queryEditor = obj as SqlQueryControlWpf;
            if (queryEditor == null)
                return false;
           
            // Without a provider the sample stays empty, so the editor shows only the welcome
            // text.
            string s = string.Empty;
            if (queryEditor.DbProvider != null)
            { 
              s  = queryEditor.DbProvider.GetJQLSampleQuery();
            }

            // The JSON mode path is only a starting value, because both branches below replace it.
            // MongoDB providers get MongoDB-Mode.xshd, and every other case, including a missing
            // provider, gets Python-Mode.xshd.
            string resourceFile = Path.Combine(appService.SharedPath, "SyntaxHighlights\\JSON-Mode.xshd");
            if (queryEditor.DbProvider != null && queryEditor.DbProvider.ProviderType == ProviderType.MONGODB)
            { 
              resourceFile = Path.Combine(appService.SharedPath, "SyntaxHighlights\\MongoDB-Mode.xshd");

            }
            else
            {
              resourceFile = Path.Combine(appService.SharedPath, "SyntaxHighlights\\Python-Mode.xshd");

            }
            queryEditor.InitSyntaxHighlighting(resourceFile);

            string content = demo + Environment.NewLine + s;
            queryEditor.IsNewFile = true;
           
            queryEditor.SetContent(content);

            return true;
        }

        public override string GetTitle()
        {
          // Increments the counter on every call, so each call yields a new suffix. For example,
          // with the counter at 4 the title becomes <database>_<provider first name>_5 when a
          // connection with a provider exists, and JQL_5 otherwise.
          SQLQueryModule.EDITOR_COUNTER++;


          if (Connection != null && Connection.DbProvider != null)
            return Connection.DbProvider.CurrentDatabase.ToString() + "_" + Connection.DbProvider.ProviderType.FirstName() + "_" + SQLQueryModule.EDITOR_COUNTER.ToString();
          else if (Title == "")
            return "JQL_" + SQLQueryModule.EDITOR_COUNTER.ToString();
          return "JQL_" + SQLQueryModule.EDITOR_COUNTER.ToString();
        }



    }
}
