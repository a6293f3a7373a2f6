/*
 * Provides ER diagrams as a module whose items are DiagramData kept as .erd files and listed only
 * for the active connection. Init adds two commands, NewDiagram and ViewDiagram, and makes
 * ViewDiagram the module's ExecuteCommand. Both commands take a ProjectItem, open it in an
 * EntityDesigner on the item's provider connection, and write designer saves back through
 * ips.SaveFile under the module name. Only new diagrams also save a preview image.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Composition;

using Cymevio.Common;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Win;


namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class DiagramModule : BaseModule
    {
        /// <summary>
        /// NewDiagram keeps the same value, and the two must stay equal.
        /// </summary>
        private readonly string Ext = ".erd";

        public DiagramModule()
        {
            IsFree = true;
            RibbonBarName = "Database";
            Name = "DiagramModule";
            Title = "Diagrams";
            Tooltip = "ER Diagram";
            ModuleName = "Diagrams";
            Priority = 105;
            ConnectionRequired = true;
            FilterItemsWithActiveConnection = true;

            DataType = typeof(DiagramData);
            FileExtensions = Ext;

            SmallIcon = ImageLibZip.GetResource("Relationships", 16);
            LargeIcon = ImageLibZip.GetResource("Relationships", 32);
            ItemIcon = SmallIcon;

        }

        /// <summary>
        /// base.Init runs first. Each command then gets the same services and this module as parent
        /// before being added, and ViewDiagram also becomes the command used to open existing
        /// items.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            NewDiagram newDiagram = new NewDiagram();
            newDiagram.ModuleName = ModuleName;
            newDiagram.Init(iapp, ifsp, ips);
            newDiagram.ParentModule = this;
            Commands.Add(newDiagram);

            var viewDiagram = new ViewDiagram();
            ExecuteCommand = viewDiagram;
            viewDiagram.Init(iapp, ifsp, ips);
            viewDiagram.ParentModule = this;

            Commands.Add(viewDiagram);
        }
    }

    public class ViewDiagram : BaseAppCommand
    {
        public ViewDiagram()
        {
            Name = "View";
            Title = "View";
            ModuleName = "Diagrams";
            ItemIcon = Common.ImageLib.Viewmag16;
            CommandType = AppCommnadType.View;
            DataType = typeof(DiagramData);
        }

        /// <summary>
        /// The direct cast to ProjectItem sits outside the try, so any other argument throws
        /// InvalidCastException to the caller.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = (ProjectItem)obj;
            try
            {
                // Data that is already loaded only has its Name and FilePath synced from the item.
                // Otherwise a stream is parsed into a new DiagramData and cached in pitem.Data, so
                // later opens take the first branch.
                if (pitem.Data != null)
                {
                    var diagramData = pitem.Data as DiagramData;
                    diagramData.Name = pitem.Name;
                    diagramData.FilePath = pitem.FilePath;
                }
                else if (pitem.DataAsStream != null)
                {
                    var team = new DiagramData(pitem.DataAsStream);
                    team.Name = pitem.Name;
                    team.FilePath = pitem.FilePath;
                    pitem.Data = team;
                }

                // Without a provider the error is shown and true is returned without opening
                // anything.
                if (pitem.DbProvider == null)
                {
                    ims.ShowErrorDialog("Could not find the database connection");
                    return true;
                }
                var entityDesigner = mainService.AddWorkbenchControl<EntityDesigner>(pitem.DbProvider.ConnectionData, null, pitem.Name, pitem.Name, true, pitem, pitem.Data);
                // Every save writes the designer's stream under ModuleName and the item name, with
                // no preview image.
                entityDesigner.OnSave += (esender, entityAsStream, e) =>
                {
                    ips.SaveFile(ModuleName, pitem.Name, entityAsStream, null, null);
                };
            }
            catch (Exception ex)
            {
                // Failures while loading or opening are shown as an error dialog, and the command
                // still reports true.
                ims.ShowErrorDialog(ex);
            }
            return true;
        }
    }

    public class NewDiagram : BaseAppCommand
    {
        /// <summary>
        /// NewDiagram stamps new items with this extension through FileExtension.
        /// </summary>
        private readonly string Ext = ".erd";

        public NewDiagram()
        {
            CommandType = AppCommnadType.Activity;
            Name = "New";
            Title = "New";
            SmallIcon = Common.ImageLib.New16;
            Name = "New";
            ModuleName = "Diagrams";
            FileExtension = Ext;
            DataSourceOption = DataSourceOption.None;
            DataType = typeof(DiagramData);
        }
        /// <summary>
        /// Unlike ViewDiagram, this does not load from a stream or check for a missing provider
        /// before using pitem.DbProvider.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {

            ProjectItem pitem = (ProjectItem)obj;
            if (pitem.Data != null)
            {
                var entityDesigner = pitem.Data as DiagramData;
                entityDesigner.Name = pitem.Name;
                entityDesigner.FilePath = pitem.FilePath;
            }
            var designer = mainService.AddWorkbenchControl<EntityDesigner>(pitem.DbProvider.ConnectionData, null, pitem.Name, pitem.Name, true, pitem, pitem.Data);
            designer.OnSave += (esender, entityAsStream, e) =>
            {
                // For an item named "Sales" the preview file is "Sales_Preview.png". The 230×200
                // thumbnail is captured at save time, so it shows the diagram as saved.
                string screenShotName = pitem.Name + "_Preview.png";
                var screenshotAsStream = designer.GetThumbnailImage(230, 200);

                ips.SaveFile(ModuleName, pitem.Name, entityAsStream, screenShotName, screenshotAsStream);
            };
            return true;
        }
    }
}
