/*
 * Provides the commands that create and open MathNet C# scripts. NewMathScriptCommand.OnClick
 * first lets TemplateScriptHelper handle the item against the Scripts\MathNet template folder, and
 * if that returns true it stops and returns false. Otherwise it opens a WPF script workbench for
 * the item and builds a C# script engine on the item's database provider. It adds the MathNet
 * assemblies as references and hands the engine to the workbench. ExecuteMathCommand reuses that
 * click behaviour but labels itself Open and uses the View command type. It accepts only items
 * whose names end in .cs.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Scripting.NMathNet
{
    using Language = Cymevio.Language.Framework.Language;

    public class NewMathScriptCommand : BaseAppCommand
    {

        public NewMathScriptCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "New";
            TitleShort = "New";
            Title = "New";
            Tooltip = "New Script";

            ModuleName = "MathNet";
            CommandType = AppCommnadType.New;
            FileExtension = Ext;
            ItemIcon = ImageLib.New16;

        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            DataType = typeof(FileInfoData);
            base.Init(iapp, ifs, ips);
        }
        readonly string demo = @"
    //The following example shows SQL, LINQ  and MathNet Library  combination. 
    //MathNet info: http://www.mathdotnet.com/

    //Step 1: Query the data using SQL
    DataSet ds = Query(""select Freight from Orders"");
    DataTable orders = ds.Tables[0];//get the first table

    //Step 2:Linq to DataSet
    var query = from order in orders.AsEnumerable()
    select order.Field<decimal>(""Freight"");
    //List<double> freights = query.Convert();
    Output(""freights"",query);
    
    var chiSquare = new ChiSquare(5);

";
        readonly string Ext = ".cs";
        public override bool OnClick(object sender, object obj)
        {
            // The command expects a ProjectItem, and the cast throws for any other object.
            var pi = (ProjectItem)obj;

            if (TemplateScriptHelper.GetContent(mainService, pi, CommandType, @"Scripts\MathNet"))
            {
                return false;
            }

            var work = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(pi);
            // The workbench takes its extension and filter from the parent module, so its file
            // dialogs match the module's .cs settings.
            work.FileExtension = ParentModule.FileExtensions;
            work.FileFilter = ParentModule.Filter;

            IScriptEngine engine = new NetCommonScriptEngine(Language.CSharpScript, pi.DbProvider);
            var neteng = engine as BaseNetScriptEngine;
            // Each reference is the on-disk path of the assembly that contains the named type, and
            // all of them are added before Init so the engine starts with them.
            neteng.References.Add(typeof(MathNet.Numerics.ExcelFunctions).Assembly.Location);
            neteng.References.Add(typeof(MathNet.Numerics.Data.Text.Compression).Assembly.Location);
            neteng.References.Add(typeof(MathNet.Numerics.Data.Matlab.MatlabMatrix).Assembly.Location);
            neteng.Init();
            work.InitScriptEngine(engine, Language.CSharpScript, true);
            return true;
        }
    }

    public class ExecuteMathCommand : NewMathScriptCommand
    {
        readonly string Ext = ".cs";
        public ExecuteMathCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "Open";
            TitleShort = "Open";
            Title = "Open";
            Tooltip = "Open Script";
            ModuleName = "MathNet";
            ModuleName = "MathNet"; 
            CommandType = AppCommnadType.View;
            FileExtension = Ext;
            SmallIcon = ImageLib.Open16;
        }

        public override bool CanExecute(object obj)
        {
            var pi = (ProjectItem)obj;
            // The match ignores case, so a name such as Fit.CS is accepted while fit.csx is not.
            if (pi.Name.EndsWith(Ext, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
