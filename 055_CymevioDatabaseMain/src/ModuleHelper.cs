/*
 * Holds ribbon menu names as constants shared by modules. ReportModule uses HomeRibbonMenuName,
 * while the CrossTab and SQL query modules pass their own literal "HOME", which differs in case.
 * The class has no behaviour.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Database.Main
{
    public class ModuleHelper
    {
        public const string HomeRibbonMenuName = "Home";
        public const string AdminRibbonMenuName = "Admin";
        public const string ExportImportRibbonMenuName = "Export&Import";
        public const string ExportRibbonMenuName = "Export";
        public const string ImportRibbonMenuName = "Import";


    }
}
