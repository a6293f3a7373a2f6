/*
 * Defines a CrossTab (pivot) query module. Its OnClick prepares a PivotQueryControlWpf by choosing
 * a syntax-highlighting file from the connection's provider type name and then loading a commented
 * demo of the CrossTab query syntax. The file name falls back to the generic SQL definition for
 * Xml or Json providers, and also whenever the file for the derived name does not exist. The
 * module requires a connection and is excluded for three provider types.
 */
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;
using System.Drawing;
using System.IO;

namespace Cymevio.Database.Main
{
    public class CrossTabQueryModule : BaseModule
    {

        /// <summary>
        /// Built in the constructor and copied into every editor that OnClick prepares.
        /// </summary>
        string demo = "";

        public CrossTabQueryModule()
        {
            IsFree = true;
            Name = "CrossTabQueryModule";
            Title = "CrossTab Query";
            base.TitleShort = "CrossTab Query";
            Tooltip = "CrossTab Query";
            ModuleName = "Query";
            RibbonBarName = "CrossTab Query";
            RibbonMenuName = "HOME";
            // XmlFile is set as the single excluded type and is also the first entry in the
            // exclusion list.
            UnSupportedProviderType = ProviderType.XmlFile;
            UnSupportedProviderTypes.Add(ProviderType.XmlFile);
            UnSupportedProviderTypes.Add(ProviderType.Elasticsearch);
            UnSupportedProviderTypes.Add(ProviderType.MongoDB);
            this.Priority = 509;
            // OnClick expects its obj to be an instance of this control type.
            this.ControlType = typeof(PivotQueryControlWpf);
            this.ConnectionRequired = true;
            this.CanAddMore = true;
            UniqueTabName = true;

            this.ItemIcon = (Image)ImageLibZip.GetResource("SqlScript", 16);
            this.SmallIcon = this.ItemIcon;
            this.LargeIcon = (Image)ImageLibZip.GetResource("SqlScript", 32);
            // Every demo line is an SQL comment, so the text does nothing when run. Some lines end
            // with Environment.NewLine and others with "\n", so the line endings are mixed.
            demo = @"-- Welcome to Extended CrossTab query editor. Use the power of query extensions and get more:" + System.Environment.NewLine +
                "-- var _result =   SELECT * from Orders \n" +
                "--                 Rows EmployeeID \n" +
                "--                 Columns ShipCountry \n" +
                "--                 Aggregate Count \n" +
                "--                 ValueField Freight \n" +
                "--                 SubTotal True;" + System.Environment.NewLine +
                "-- ext.DataTable.WriteToXml(@_result, \"Result\", \"D:\\Result.xml\");";

        }

        public override bool OnClick(object sender, object obj)
        {
            IApplicationService appService = ifsp.GetService<IApplicationService>();
            // Any obj that is not a PivotQueryControlWpf makes OnClick return false without
            // changing anything.
            PivotQueryControlWpf wc = obj as PivotQueryControlWpf;
            if (wc == null)
            {
                return false;
            }
            string highlightFileName = string.Empty;
            string providerName = string.Empty;
            if (wc.DbProvider != null)
            {
                providerName = wc.DbProvider.ToString();
                // Keeps the text after the last dot, so "A.B.OracleProvider" becomes
                // "OracleProvider". With no dot, LastIndexOf gives -1 and the whole string is
                // kept.
                providerName = providerName.Substring(providerName.LastIndexOf('.') + 1);
                // Removes "Provider" so a type such as "Cymevio.X.SqlServerProvider" maps to
                // "SqlServer-Mode.xshd".
                providerName = providerName.Replace("Provider", "");
            }

            // For the name "Oracle" this gives SharedPath\SyntaxHighlights\Oracle-Mode.xshd.
            highlightFileName = Path.Combine(appService.SharedPath, string.Format("SyntaxHighlights\\{0}-Mode.xshd", providerName));
            if (providerName == "Xml" || providerName == "Json")
            {
                highlightFileName = Path.Combine(appService.SharedPath, "SyntaxHighlights\\SQL-Mode.xshd");
            }
            // The existence check also covers a missing provider, where the name is empty and the
            // path ends in "-Mode.xshd".
            if (!File.Exists(highlightFileName))
            {
                highlightFileName = Path.Combine(appService.SharedPath, "SyntaxHighlights\\SQL-Mode.xshd");

            }

            wc.InitSyntaxHighlighting(highlightFileName);
            wc.IsNewFile = true;
            // The editor receives the demo followed by a newline.
            string content = demo + System.Environment.NewLine;
            wc.SetContent(content);
            return true;
        }
    }
}
