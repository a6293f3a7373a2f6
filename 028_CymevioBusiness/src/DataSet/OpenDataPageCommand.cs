/*
 * Opens a stored data page. The item's stream is loaded into a new DataSetProvider, which is then
 * bound with the item to a DataPageControlWpf added to the workbench.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Base;
using Cymevio.Business.NDataSet.Controls;

namespace Cymevio.Business.DataSet {

    public class OpenDataPageCommand : BaseAppCommand
    {
        public OpenDataPageCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Open"; //REQUIRED
            this.Title = "Open DataPage"; //REQUIRED
            base.TitleShort = "Open"; //REQUIRED
            this.Tooltip = "Open DataPage";

            ModuleName = Cymevio.Business.NDataSet.ModuleHelper.Data_Module_Name;
            SmallIcon = Common.ImageLib.Open16;
            SingleCommand = true;
        }

        public override bool OnClick(object sender)
        {
            return base.OnClick(sender);
        }

        public override bool OnClick(object sender, object obj)
        {
            try
            {
                // The as-cast makes a missing or non-ProjectItem argument return false instead of
                // throwing.
                ProjectItem pi = obj as ProjectItem;
                if (pi == null) return false;
                //Control as WorkView
                DataPageControlWpf wc = this.MainService.AddWorkbenchControl<DataPageControlWpf>(pi);

                DataSetProvider db = new DataSetProvider();
                // If loading throws, wc.Init is skipped. The error is shown in a dialog and the
                // method still returns true.
                db.Load(pi.DataAsStream);

                wc.Init(pi, db, ims,ips);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            return true;
        }

    }
}
