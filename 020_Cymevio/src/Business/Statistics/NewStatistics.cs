/*
 * Creates the command that opens a statistics project item in a designer. OnClick reads the item's
 * StatisticsData and fetches the default data set for the item's data source. It hands both to a
 * StatisticsDesigner and wires the designer's save event to XML serialization through the project
 * service.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.IO;
using Cymevio.Business.Framework;
using Cymevio.Table.Core;
using Cymevio.Statistics.Data;
using Cymevio.Common.Serialization;
using System.Data;

namespace Cymevio.Business.Statistics
{

    public class NewStatistics : BaseAppCommand
	{
        #region Constructors (1) 

        public NewStatistics(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "cmdNew";
            TitleShort = "New";
            Title = "New";
            Tooltip = "New Statistics";
            ModuleName = "Statistics";
            FileExtension = ".sta";
            DataType = typeof(StatisticsData);
            CommandType = AppCommnadType.New;
            ItemIcon = Common.ImageLib.New16;

            ItemIcon = Properties.Resources.Statistics16;
            SmallIcon = Common.ImageLib.New16;
            DataSourceRequired = Business.Framework.DataSourceOption.Custom;

        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

		public override bool OnClick(object sender, object item)
		{
			// Precondition: item must be a ProjectItem; otherwise the 'as' cast gives null and the
			// next line throws NullReferenceException.
			var pitem = item as Business.Data.Base.ProjectItem;
			var stsData = (Cymevio.Statistics.Data.StatisticsData)pitem.Data;
			var ds = ((IDataSetProvider)this.mainService).GetDefaultDataSet(pitem.DataSource, null);

			var stsdes = mainService.AddWorkbenchControl<StatisticsDesigner>(pitem);
			stsdes.Init(stsData, ds);
            // The handler captures stsData, so each save serializes that same object as it is when
            // the event fires and stores it under the Statistics module with the item's name.
            stsdes.SavingStatistics += (obj, e) =>
                {
                    var ms = Cymevio.Common.Serialization.SerializationUtility.SerializeXml<Cymevio.Statistics.Data.StatisticsData>(stsData);
                    ips.SaveFile(ModuleName, pitem.Name, ms);
                };
			return true;
		}

        #endregion Methods 
    }
}
