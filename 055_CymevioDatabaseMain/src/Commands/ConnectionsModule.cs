/*
 * Registers a free Connections module that the host shows on its toolbar, with the connection
 * control as its content and connect icons.
 */
namespace Cymevio.Database.Main.Commands
{
    using Cymevio.Business.Framework;
    using Cymevio.Business.Framework.Dialogs;
    using System.ComponentModel.Composition;

    /// <summary>
    /// MEF discovers the class through this export and creates it as an IModule, so the module
    /// needs no manual registration.
    /// </summary>
    [Export(typeof(IModule))]
    public class ConnectionsModule : BaseModule
    {
        public ConnectionsModule()
        {
            this.IsFree = true;
            this.Name = "Connections";
            ModuleName = this.Name;
            this.Title = "Connections";
            Tooltip = "Connections";
            AddToToolBar = true;
            Priority = 0;
            this.ControlType = typeof(DbConnectionControl);
            this.ItemIcon = Cymevio.Common.ImageLib.Connect16;
            this.SmallIcon = Cymevio.Common.ImageLib.Connect16;
            this.LargeIcon = Cymevio.Common.ImageLib.Connect24;
        }
    }
}
