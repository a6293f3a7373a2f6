/*
 * Defines the paid JSON Query script module, which is offered only for MongoDB providers. It ties
 * JsonScriptFile documents to the JsonQueryControl editor, places the module under the Query
 * ribbon and groups it with the scripts. Opening it requires a connection.
 */
namespace Cymevio.Database.Main
{
    using Cymevio.Business.Framework;
    using Cymevio.Common;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Query.Editor;

    public class JSONQueryModule : BaseModule
    {
        public JSONQueryModule()
        {
            this.IsFree = false;
            this.Name = "xJSON Query";
            this.Title = "JSON Query";
            this.TitleShort = "JSON Query";
            this.Tooltip = "Extended MongoDB Query";
            this.ModuleName = "Scripts";
            this.RibbonBarName = "Query";
            this.RibbonMenuName = "Query";
            // Adding MongoDb to the supported provider list limits the module to that provider
            // type.
            base.SupportedProviderTypes.Add(ProviderType.MongoDb);
            this.DbObjectType = DbObjectType.Script;
            this.ControlType = typeof(JsonQueryControl);
            this.DataType = typeof(JsonScriptFile);
            this.Priority = 0x1389;//5009
            this.BeginGroup = false;
            this.ConnectionRequired = true;
            // CanAddMore and UniqueTabName allow several JSON query tabs to be open at once, each
            // with its own tab name.
            this.CanAddMore = true;
            this.UniqueTabName = true;
            this.SmallIcon = Cymevio.Common.ImageLib.JSONScript16;
            this.ItemIcon = Cymevio.Common.ImageLib.JSONScript16;
            this.LargeIcon = Cymevio.Common.ImageLib.JsonScript24;
        }
    }
}
