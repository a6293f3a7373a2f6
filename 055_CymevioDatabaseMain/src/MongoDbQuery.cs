/*
 * Declares the MongoDB query activity through properties alone, with no method overrides. Items
 * hold MongoDBQueryDefinition data saved as .monquery files and are edited in a MongoQueryControl
 * under ModuleName "MongoDB".
 */
using System.Windows.Forms;

using Cymevio.Database.Shared.Mongo;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Search.Mongo;
using MongoDBQueryDefinition = Cymevio.Database.Shared.Win.Search.Mongo.MongoDBQueryDefinition;

namespace Cymevio.Database.Main
{
    public class MongoDbQuery : BaseAppCommand
    {
        public MongoDbQuery()
        {
            Name = "MongoDbQuery";
            Title = "Query";
            TitleShort = "Query";
            Tooltip = "MongoDB Query";
            ItemIcon = Common.ImageLib.Find16;

            ModuleName = "MongoDB";
            CommandType = AppCommnadType.Activity;
            DataSourceOption = DataSourceOption.None;
            FileExtension = ".monquery";
            // Through the alias, DataType resolves to the Win.Search.Mongo definition, even if
            // another imported namespace declares the same name.
            DataType = typeof(MongoDBQueryDefinition);

            ControlType = typeof(MongoQueryControl);
        }
    }

}
