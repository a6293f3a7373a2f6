/*
 * Acts as the parent New entry for charts: it asks for a data source with columns and has no file
 * extension of its own. Its Init only registers a NewNetChartCommand as the sub command that
 * creates the chart.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using Cymevio.Business.Charting.Controls;
using Cymevio.Business.Logic.Chart;
using Cymevio.Business.Data.Base;
using Cymevio.Common;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Charting.Controls
{
    public class NewChartCommand:BaseAppCommand
    {
        public NewChartCommand()
        {
            Name = "NewChart";
            Title = "New";
            TitleShort = "New";
            Tooltip = "New Chart";
            ModuleName = "Charts";
            this.CommandType = AppCommnadType.GeneralWithExecuteFile;
            this.ItemIcon = ImageLib.New16;
            base.FileExtension = "";
            this.DataSourceOption = DataSourceOption.RequireSourceWithColumns;
            SingleCommand = false;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            // The sub command receives the services passed in here and initialises itself with
            // them.
            var nCom=new NewNetChartCommand();
            nCom.Init(iapp,ifsp,ips);
            SubCommands.Add(nCom);
        }
    }
}
