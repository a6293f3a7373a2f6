/*
 * Registers the reporting module with the host through MEF and wires up its commands. The
 * constructor sets the module's names, icons, file filter and help file. Init sets up the
 * Stimulsoft configuration, then creates and initialises the New, Edit and View commands. A single
 * View command instance serves as the module's ExecuteCommand and handles Execute.
 * ExecuteItemToStream renders an item to PDF into a stream supplied by the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel.Composition;

using Stimulsoft.Report;

using Cymevio.Common.Framework.Services;

using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base; 
using Cymevio.Database.Provider;

using Cymevio.Business.Reporting.Logic;
using Cymevio.Business.Reporting.Properties;

namespace Cymevio.Business.Reporting.Module
{
    [Export(typeof(IModule))]
    public class ReportingModule : BaseModule
    {
        public const string FileExtension = ".mrt"; 
        public const string subFileExtensin = "_Preview.png";
        public const string FileFilter = "Report File (*.mrt)|*.mrt";

        private readonly ViewReportCommand viewcmd = new ViewReportCommand();

        public ReportingModule()
        {
            IsFree = true;
            RibbonBarName = "Visualization";

            Priority = 104;

            ModuleName = ModuleHelper.ModuleName;
            Name = ModuleHelper.ModuleName;
            Title = ModuleHelper.ModuleName;
            TitleShort = ModuleHelper.ModuleName;
            Tooltip = ModuleHelper.ModuleName;
            ViewPreview = true;
            
            Filter = FileFilter;

            ItemIcon = Resources.Report16;
            SmallIcon = Resources.Report16;
            LargeIcon = Resources.Report32;

            HelpFile = "ReportingUserManual.pdf";
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init (iapp, ifsp, ips);
            // The settings file sits in a per-product folder under the local application data
            // folder, ending in <ProductName>\StiSettings.xml. InitConfig creates the file if it
            // is missing.
            ReportConfig.InitConfig(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                "\\Cymevio Software\\" + iapp.ProductName + "\\StiSettings.xml"); 

            NewCommand newcmd = new NewCommand();
            newcmd.Init(iapp, ifsp, ips);
            commands.Add(newcmd);

            EditReportCommand editcmd = new EditReportCommand();
            editcmd.Init(iapp, ifsp, ips);
            commands.Add(editcmd);
            
            viewcmd.Init(iapp, ifsp, ips);
            commands.Add(viewcmd); 

            ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            // Same as clicking View with no DataSets, so the data comes from the item's data
            // source.
            viewcmd.OnClick(this, item); 
        }

        public override bool ExecuteItemToStream(ProjectItem pitem, Dictionary<string, string> paramsDic, System.IO.Stream outputStream)
        {
            ReportExportManager exportManager = new ReportExportManager(ips, ims);
            // The template is read from the item's stream; a null stream gives a blank report.
            StiReport report = exportManager.LoadReport(pitem.Name, pitem.DataAsStream);

            ips.GetFileContent(pitem.ModuleName, pitem.Name);

            // The request parameters are passed on to the dataset lookup.
            List<DataSet> dsList = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

            DatabaseProvider dbProvider = pitem.DbProvider;

            // Exports as PDF with an empty report name; the stream is rewound to 0 afterwards and
            // the report disposed. Exceptions propagate, so the method returns true only on
            // success.
            exportManager.ExportReport(dbProvider, dsList, report, "pdf", "", outputStream, true);

            return true;
        }
    }
}
