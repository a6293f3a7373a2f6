/*
 * Opens a script file from a project item in a workbench editor, choosing the control type from
 * the file name's extension. The main service receives the item, its file path, its data and its
 * provider's connection data.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Data;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using System;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Database.Main
{
    public class OpenScript : BaseAppCommand
    {

        public OpenScript()
        {
            Name = "OpenScript";
            Title = "Open";
            TitleShort = "Open";
            Tooltip = "Open Script File";
            ItemIcon = ImageLib.Script16;
            DataType = typeof(String);

        }

        public override bool OnClick(Object sender, object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ProjectItem pitem = obj as ProjectItem;
            // pitem is used without a type check, so obj must be a ProjectItem. In ProjectItem
            // mode, an item without a provider is refused with false.
            if (this.DataSourceOption == DataSourceOption.ProjectItem && pitem.DbProvider == null)
            {
                return false;
            }

            ifsp = sender as IFrameworkServiceProvider;
            // The main service is looked up from the sender on the first click and reused
            // afterwards.
            if (mainService == null)
            {
                mainService = ifsp.GetService<IMainService>();
            }

            Type type = null;

            // Extensions are matched without regard to case. Both .json and .monjson open the
            // Mongo editor, and a name with none of these extensions leaves type null.
            if (pitem.Name.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
                type = typeof(SqlQueryControlWpf);
            else
                if (pitem.Name.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                type = typeof(MongoQueryControlWpf);
            else
            if (pitem.Name.EndsWith(".monjson", StringComparison.OrdinalIgnoreCase))
                type = typeof(MongoQueryControlWpf);
            else
            if (pitem.Name.EndsWith(".jql", StringComparison.OrdinalIgnoreCase))
                type = typeof(JsonQueryControlWpf);
            else
            if (pitem.Name.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                type = typeof(CSharpBaseScriptEditorlWpf);
            else if (pitem.Name.EndsWith(".gpql", StringComparison.OrdinalIgnoreCase))
                type = typeof(GraphQLQueryControlWpf);



            // An item with no provider opens with null connection data.
            Provider.ConnectionData cd = pitem.DbProvider != null ? pitem.DbProvider.ConnectionData : null;
            var ctrl = mainService.AddWorkbenchControl(type, cd, this.SmallIcon, pitem.FilePath, pitem.FilePath, true, pitem, pitem.Data);
            ctrl.ProjectItem = pitem;

            return true;
        }

    }
}
