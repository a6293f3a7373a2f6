/*
 * Declares the Map&Reduce activity purely through properties: its items are MapReduceDefinition
 * data with the .monmapr extension, shown in a MongoMapReduceControl and grouped under ModuleName
 * "MongoDB". It overrides no methods.
 */
using System.Windows.Forms;

using Cymevio.Database.Shared.MapReduce;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.MapReduce;

namespace Cymevio.Database.Main
{
    public class MapReduceCmd : BaseAppCommand
    {
        public MapReduceCmd()
        {
            Name = "MapReduceCmd";
            Title = "Map&Reduce";
            Tooltip = "Map&Reduce";
            ItemIcon = Common.ImageLib.MapReduce16;
            ModuleName = "MongoDB";
            CommandType = AppCommnadType.Activity;
            // DataSourceOption.None and the Activity type are the same settings the query command
            // uses.
            DataSourceOption = DataSourceOption.None;
            FileExtension = ".monmapr";
            DataType = typeof(MapReduceDefinition);
            ControlType = typeof(MongoMapReduceControl);
        }


    }
}
