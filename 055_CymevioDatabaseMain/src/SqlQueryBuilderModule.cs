/*
 * Declares the paid SQL builder module, which opens QueryBuilderControl in uniquely named tabs and
 * keeps its items in project storage. It excludes four provider types. A script file type is also
 * defined here, whose text starts as a short commented template for the extended query editor.
 */
using System;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.QueryBuilder;

namespace Cymevio.Database.Main
{
    public class SqlQueryBuilderModule : BaseModule
    {
        public SqlQueryBuilderModule()
        {
            Name = "SqlQueryBuilderModule";
            Title = "SQL Builder";
            TitleShort = "SQL Builder";
            Tooltip = "SQL Query Builder";
            IsFree = false;
            ModuleName = "SQLBuilder";
            RibbonBarName = "Query";
            RibbonMenuName = "HOME";
            Priority = 508;
            ControlType = typeof(QueryBuilderControl);
            ConnectionRequired = true;
            CanAddMore = true;
            UniqueTabName = true;
            // Icons are taken from the zipped image library at 16 and 32 pixels, and the small
            // icon reuses the item icon.
            ItemIcon = ImageLibZip.GetResource("ScriptBuilder", 16);
            SmallIcon = ItemIcon;
            LargeIcon = ImageLibZip.GetResource("ScriptBuilder", 32);
            ProjectStorage = true;

            UnSupportedProviderTypes.Add(ProviderType.OracleDirectX);
            UnSupportedProviderTypes.Add(ProviderType.Firebird);
            UnSupportedProviderTypes.Add(ProviderType.Cassandra);
            UnSupportedProviderTypes.Add(ProviderType.SqlitePCL);
        }
    }

    public class SqlScriptFile : FileInfoData
    {
        public SqlScriptFile()
            : base()
        {
            // Every line of the default text starts with "--", so a new script holds only SQL
            // comments until the user edits it.
            FileData  = "-- Welcome to Extended SQL query editor. Use the power of query extensions and get more:" + Environment.NewLine +
                        "-- var _result = select * from test;" + Environment.NewLine +
                        "-- ext.DataTable.WriteToXml(@_result, \"Result\", \"D:\\Result.xml\");";
        }
    }

}
