/*
 * Registers a file-based item type for ".dset" files that needs no connection or data source, and
 * exports it to the host as an IModule. Init must run before ExecuteCommand or Execute are used.
 * Init creates the create and open commands, gives them the same services, adds both to Commands
 * and makes the open command the default. ExecuteItem passes the item and its name to the main
 * service to get the data sets.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Framework.Services;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
namespace Cymevio.Business.NDataSet
{
  [Export(typeof(IModule))]
  public class DataSetModule : BaseModule
  {
    public DataSetModule()
    {
      this.IsFree = true;
      this.ModuleName = ModuleHelper.Module_Name;
      this.Name = ModuleHelper.Module_Name;
      this.Title = ModuleHelper.Module_Name;
      this.TitleShort = ModuleHelper.Module_Name;
      this.Tooltip = ModuleHelper.Module_Name;
      this.FileExtensions = ".dset";
      // Alternating description and pattern pairs give two filter entries: ".dset" files and all
      // files.
      this.Filter = "DataSet (*.dset)|*.dset| All files (*.*)|*.*";
      this.Priority = 10;
      this.ConnectionRequired = false;
      this.ViewPreview = false;
      this.ProjectStorage = true;
      this.DataSourceOption = (DataSourceOption.NoDataSource);
      this.ItemIcon = (System.Drawing.Image)Cymevio.Business.NDataSet.Properties.Resources.Dataset16;
      this.LargeIcon = (System.Drawing.Image)Cymevio.Business.NDataSet.Properties.Resources.DataSet32;
      this.SmallIcon = (System.Drawing.Image)Cymevio.Business.NDataSet.Properties.Resources.Dataset16;
    }

    public override List<System.Data.DataSet> ExecuteItem(
      Cymevio.Business.Data.Base.ProjectItem pitem,
      Dictionary<string, string> paramsDic)
    {
      // This cast throws InvalidCastException unless the main service implements IDataSetProvider.
      return ((IDataSetProvider) this.ifsp.GetService<IMainService>()).GetDataSetList(pitem, ((DbObject) pitem).Name, paramsDic);
    }

    /// <summary>
    /// Null until Init runs, so ExecuteCommand returns null and Execute fails before then.
    /// </summary>
    private OpenDataSetCommand viewcmd;

    public override BaseAppCommand ExecuteCommand
    {
      get
      {
        return (BaseAppCommand) this.viewcmd;
      }
    }

    public override void Init(
      Cymevio.Common.Framework.Services.IApplicationService iapp,
      Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp,
      IProjectService ips)
    {
      base.Init(iapp, ifsp, ips);
      NewDataSetsCommand newDataSetsCommand = new NewDataSetsCommand(this);
      newDataSetsCommand.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) newDataSetsCommand);
      this.viewcmd = new OpenDataSetCommand(this);
      this.viewcmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) this.viewcmd);
      // The base class's own copy is set to the same command that the override returns.
      base.ExecuteCommand = (BaseAppCommand) this.viewcmd;
    }

    public override void Execute(Cymevio.Business.Data.Base.ProjectItem item)
    {
      ((BaseAppCommand) this.viewcmd).OnClick((object) this, (object) item);
    }
  }
}
