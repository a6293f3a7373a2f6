using System.Windows.Forms.Integration;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Controls;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Base;

namespace Cymevio.Business.NDataSet.Controls
{
    /// <summary>
    /// Workbench document of a data page: the tables of its data set, one tab each; Save stores the
    /// data set under the item's name in the project's data folder.
    /// </summary>
    public class DataPageControlWpf : BaseWorkControlWpf
    {
        private readonly DataPageControl dataPageControl = new DataPageControl();
        private ProjectItem item;
        private DataSetProvider dsProvider;
        private IProjectService ips;

        public DataPageControlWpf()
        {
            dataPageControl.SavingDataSet += (sender, e) => Save();
            dataPageControl.DataSetChanged += (sender, e) => IsDirty = true;
            Content = new WindowsFormsHost { Child = dataPageControl };
        }

        public void Init(ProjectItem pi, DataSetProvider db, IMessageService ims, IProjectService ips)
        {
            item = pi;
            dsProvider = db;
            this.ips = ips;
            dataPageControl.Init(db, ims);
        }

        public override bool Save()
        {
            ips.SaveFile(ModuleHelper.DataPage_Storage_Name, item.Name, dsProvider.SaveToStream());
            IsDirty = false;
            return true;
        }
    }
}
