/*
 * Displays cross tables in a WPF viewer for both .pitable and HTML items, using the item's default
 * data set. It throws if that data set cannot be found. Names ending in .pitable are deserialized
 * into a PivotTableDefinition, and every other item is loaded as a WebPivotTableDefinition from
 * its stream. Both end in the same viewer, which also receives the file path and the project
 * service.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Table.Properties;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.CrossTable.Data;
using Cymevio.Table.Core.Data;
using System;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class ViewPivotTableCommand : BaseAppCommand
    {
        public ViewPivotTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "View";
            Title = "View";
            ModuleName = "OLAP";
            // Both extensions are listed in one string separated by '|', so this command covers
            // definition files and web pages alike.
            FileExtension = ".pitable|.html";
            ControlType = typeof(CrossTableViewerWpf);
            CommandType = AppCommnadType.View;
            RequiresItemSelection = true;

            ItemIcon = Resources.pivottable16;
            SmallIcon = ImageLib.Viewmag16;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;
            DataSet dsa = mainService.GetDefaultDataSet(pitem.DataSource);

            // The check comes before the branch, so both kinds of item need a resolvable data
            // source.
            if (dsa == null)
                throw new Exception("Could not find the data source:" + pitem.DataSource);

            // Tests the item name, not the file path, and ignores case, so "Sales.PITABLE" is
            // treated as a definition file.
            if (pitem.Name.EndsWith(".pitable", StringComparison.OrdinalIgnoreCase))
            {
                var crossTableData = pitem.Deserialize<PivotTableDefinition>();
                var viewer = mainService.AddWorkbenchControl<CrossTableViewerWpf>(pitem);

                viewer.BringIntoView();
                viewer.BindData(crossTableData, dsa, pitem.FilePath, ips);
                viewer.Render();
            }
            else
            {
                // Any name not ending in .pitable reaches this branch, not just .html.
                var webCrossTable = new WebPivotTableDefinition();

                webCrossTable.Load(pitem.DataAsStream);

                var viewer = mainService.AddWorkbenchControl<CrossTableViewerWpf>(pitem);

                viewer.BindData(webCrossTable, dsa, pitem.FilePath, ips);
                viewer.Render();
            }
            return true;
        }
    }
}
