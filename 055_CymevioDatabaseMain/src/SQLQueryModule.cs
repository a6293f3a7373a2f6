/*
 * Defines the extended SQL query module. OnClick prepares a SqlQueryControlWpf with a
 * syntax-highlighting file chosen from the connection's provider type name, and fills it with a
 * commented demo followed by the provider's own sample query. GetTitle numbers editor tabs with a
 * static counter and prefixes the current database name when a connection with a provider exists.
 * Files are kept in project storage with the .sql extension. The module is excluded for four
 * provider types.
 */
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Framework.Data;

using System.Data;
using System.Drawing;
using System.IO;
using System;

namespace Cymevio.Database.Main
{
    public class SQLQueryModule : BaseModule
    {
        public const string File_Filter = "SQL Script (*.sql)|*.sql| All files (*.*)|*.*";
        public const string File_Extension = ".sql";

        /// <summary>
        /// Built in the constructor and placed at the top of every new editor's content.
        /// </summary>
        string demo="";

        public SQLQueryModule()
        {
            IsFree = false;
            this.Name = "SQLQueryModule";
            Title = "SQL Query";
            base.TitleShort = "SQL Query";
            Tooltip = "Extended SQL Query";
            ModuleName = "SQLQuery";
            RibbonBarName = "Query";
            RibbonMenuName = "HOME";
            UnSupportedProviderType = ProviderType.XmlFile;
            UnSupportedProviderTypes.Add(ProviderType.XmlFile);
            UnSupportedProviderTypes.Add(ProviderType.Elasticsearch);
            UnSupportedProviderTypes.Add(ProviderType.MongoDB);
 			// NewSql is excluded here in addition to the three types shared with the CrossTab
 			// module.
 			UnSupportedProviderTypes.Add(ProviderType.NewSql);
            this.Priority = 509;
            this.DataType = typeof(string);
            this.ControlType = typeof(SqlQueryControlWpf);
            this.ConnectionRequired = true;
            this.CanAddMore = true;
            this.UniqueTabName = true;
            this.ProjectStorage = true;
            Filter = File_Filter;
            FileExtensions = File_Extension;
            this.ItemIcon=(Image)ImageLibZip.GetResource("SqlScript", 16);
            this.SmallIcon = this.ItemIcon;
            this.LargeIcon = (Image)ImageLibZip.GetResource("SqlScript", 32);
            // The demo lines are joined with Environment.NewLine, and each line is an SQL comment.
            demo = @"-- Welcome to Extended SQL query editor. Use the power of query extensions and get more:" + System.Environment.NewLine +
                "-- var cusid = 1033;" + System.Environment.NewLine +
                "-- var result = select * from test where Id=@cusid;" + System.Environment.NewLine +
                "-- ext.DataTable.WriteToXml(@result, \"Result\", \"D:\\Result.xml\");";

        }

        public override bool OnClick(object sender, object obj)
        {
            IApplicationService appService = ifsp.GetService<IApplicationService>();
            SqlQueryControlWpf wc = obj as SqlQueryControlWpf;
            if (wc == null)
            {
                return false;
            }
            string providerName = string.Empty;
            string content = string.Empty;
            if (wc.DbProvider != null)
            {
                providerName = wc.DbProvider.ToString();
                // Keeps the last dotted segment, and the next line removes "Provider":
                // "X.Y.MySqlProvider" becomes "MySql". Without a provider, both the name and the
                // sample content stay empty.
                providerName = providerName.Substring(providerName.LastIndexOf('.') + 1);
                providerName = providerName.Replace("Provider", "");
                content = wc.DbProvider.GetSampleQuery();
            }
            // The demo comes before the provider's sample. With no provider, the content is the
            // demo plus a trailing newline.
            content = demo + System.Environment.NewLine + content;

            string highlightFileName = Path.Combine(appService.SharedPath, string.Format("SyntaxHighlights\\{0}-Mode.xshd", providerName));
            if (providerName == "Xml" || providerName == "Json")
            {
                highlightFileName = Path.Combine(appService.SharedPath, "SyntaxHighlights\\SQL-Mode.xshd");
            }
            // This falls back to SQL-Mode.xshd when the derived file is missing, which includes
            // the empty-name case "-Mode.xshd".
            if (!File.Exists(highlightFileName))
            {
                highlightFileName = Path.Combine(appService.SharedPath, "SyntaxHighlights\\SQL-Mode.xshd");

            }
            wc.InitSyntaxHighlighting(highlightFileName);
            wc.IsNewFile = true;
            wc.SetContent(content);
            return true;
        }

        public override string GetTitle()
        {
            // The counter is incremented before use. Because it starts at 1, the first title ends
            // in "_2", for example "Sales_SQL_2" or "SQL_2".
            SQLQueryModule.EDITOR_COUNTER++;
            if (this.Connection != null && this.Connection.DbProvider != null)
            {
                return this.Connection.DbProvider.CurrentDatabase.ToString() + "_SQL_" + SQLQueryModule.EDITOR_COUNTER.ToString();
            }
            else if (this.Title == "")
            {
                return "SQL_" + SQLQueryModule.EDITOR_COUNTER.ToString();
            }
            return "SQL_" + SQLQueryModule.EDITOR_COUNTER.ToString();
        }
 
        /// <summary>
        /// Static, so all instances share one sequence. Nothing in this module resets it.
        /// </summary>
        public static int EDITOR_COUNTER = 1;
    }
}
