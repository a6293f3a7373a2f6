/*
 * Declares a refresh menu command that stores a tree node, connection data, a database object and
 * an explorer view model. Clicking it changes nothing and reports success.
 */
using Cymevio.Business.Framework;
using Cymevio.App.Shell.ViewModels;
using Cymevio.Common;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using System.Windows;
using Cymevio.Database.Provider;

namespace Cymevio.App.Shell.Logic
{
    public class RefreshCommand : BaseAppCommand
    {
        public DatabaseExplorerViewModel DBViewModel;
        public DbObject DbObject { get; set; }
        Node node;
        ConnectionData cd;
        public RefreshCommand(Node node, ConnectionData cd, DbObject dbo, ViewModel devm)
        {
            this.node = node;
            this.cd = cd;
            // The view model stays null when the one passed in is not a DatabaseExplorerViewModel.
            DBViewModel = devm as DatabaseExplorerViewModel;

            DbObject = dbo;
            Name = "RefreshCommand";
            Title = "Refresh";
            TitleShort = "Refresh";
            Tooltip = "Refresh";
            ItemIcon = ImageLib.Refresh16;
            StoreInProject = false;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender)
        {
            return OnClick(sender, null);
        }

        /// <summary>
        /// None of the stored fields is used, and the click simply returns true.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            return true;
        }
    }
}
