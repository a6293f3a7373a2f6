/*
 * Registers the MongoDB query editor module and its script data type. The constructor limits the
 * module to Mongo providers and ties it to JsonQueryControlWpf pages that hold JsonScriptFile
 * data. It also prepares a commented welcome text. OnClick receives the created editor control,
 * then sets its syntax-highlighting file from the application's shared path and writes the welcome
 * text into it. JsonScriptFile gives each new script the same welcome text as its initial
 * FileData.
 */
#region Using directives

using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Engine.Editor;
using System;
using System.IO;



#endregion

namespace Cymevio.Database.Main
{
    public class MongoDBQueryModule : BaseModule
    {
        /// <summary>
        /// IsFree is false and only ProviderType.Mongo is supported. CanAddMore and UniqueTabName
        /// allow several query tabs with distinct names, and ProjectStorage keeps scripts in the
        /// project.
        /// </summary>
        public MongoDBQueryModule()
        {
            IsFree = false;
            Name = "MongoDBQueryModule";
            Title = "MongoDB Query";
            TitleShort = "MongoDB Query";
            Tooltip = "Extended MongoDB Query";
            ModuleName = "Scripts";
            RibbonBarName = "MongoDB";
            RibbonMenuName = "Query";
            SupportedProviderTypes.Add(ProviderType.Mongo);
            DbObjectType = DbObjectType.JsonScript;
            ControlType = typeof(JsonQueryControlWpf);
            DataType = typeof(JsonScriptFile);
            Priority = 100;
            BeginGroup = false;
            ConnectionRequired = true;
            CanAddMore = true;
            UniqueTabName = true;
            SmallIcon = ImageLib.JSONScript16;
            ItemIcon = ImageLib.JSONScript16;
            LargeIcon = ImageLibZip.GetResource("JsonScript", 32);
            ProjectStorage = true;
            // The welcome lines start with "--". The demo field feeds OnClick.
            demo = "-- Welcome to Extended MongoDB query editor. Use the power of query extensions and get more:" + Environment.NewLine + "-- var _result = db.test.Find({});" + Environment.NewLine + "-- ext.DataTable.WriteToXml(_result, \"Result\", \"D:\\Result.xml\");";
        }

        /// <summary>
        /// sender must be an IApplicationService and hint a SqlQueryControlWpf, since both are
        /// dereferenced without null checks. The provider's sample query is read only when the
        /// control has a DbProvider.
        /// </summary>
        public override bool OnClick(object sender, object hint)
        {
            var core = sender as IApplicationService;
            var sqlCodeEditorControl = hint as SqlQueryControlWpf;
            string helpshort = string.Empty;
            if (sqlCodeEditorControl.DbProvider != null)
                helpshort = sqlCodeEditorControl.DbProvider.GetSampleQuery();
            // The highlighting definition is resolved relative to core.SharedPath, so the .xshd
            // file must exist under its SyntaxHighlights folder.
            string fileName = Path.Combine(core.SharedPath, @"SyntaxHighlights\MongoDB-Mode.xshd");
            sqlCodeEditorControl.InitSyntaxHighlighting(fileName);
            string sampleText = demo + Environment.NewLine + helpshort;
           
            // The control's content is set to the demo text.
            sqlCodeEditorControl.SetContent(demo);
            return true;
        }
        private string demo = "";
    }
    /// <summary>
    /// Project data type for MongoDB scripts. Its constructor pre-fills FileData with the same
    /// welcome text that the module uses.
    /// </summary>
    public class JsonScriptFile : FileInfoData
    {
        public JsonScriptFile()
            : base()
        {
            FileData = ("-- Welcome to Extended MongoDB query editor. Use the power of query extensions and get more:" + Environment.NewLine + "-- var _result = db.test.Find({});" + Environment.NewLine + "-- ext.DataTable.WriteToXml(_result, \"Result\", \"D:\\Result.xml\");");
        }
    }
}
