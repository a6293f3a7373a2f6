/*
 * Opens a project item's dashboard in a XAML designer window and writes saves back through the
 * project service. DesignDashboard reuses NDashboard data that is already loaded, parses the
 * item's stream, or starts an empty dashboard. It then names the dashboard after the item and
 * hooks the window's save event to store both the content and a preview image.
 */
using Cymevio.Business.Dashboards;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Object;
using Cymevio.Common.Utility;
using Cymevio.Dashboard.Controls;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using Cymevio.Framework.Dialogs;
using Cymevio.Framework.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Cymevio.Business.Logic.Dashboard
{
    public class DashboardManager : Base.BaseManager, IProgressService
    {
        public DashboardManager(IMainService mainService, IProjectService projectService, IMessageService ims)
        : base(mainService, projectService, ims)
        {
        }

        public void DesignDashboard(IProjectService ips, IFrameworkServiceProvider ifsp, ProjectItem pitem, bool edit)
        {
            // Data is parsed from the stream only when it is not already an NDashboard and the
            // stream is non-empty; a new item with an empty stream gets an empty dashboard.
            if (pitem.Data == null || pitem.Data.GetType() != typeof(NDashboard))
            {
                if (pitem.DataAsStream != null && pitem.DataAsStream.Length > 0)
                {
                    // Parsing runs outside the try below, so a failing stream propagates to the
                    // caller; both calling commands catch it and show a dialog.
                    pitem.Data = NDashboard.Load(pitem.DataAsStream);
                }
                else
                {
                    pitem.Data = new NDashboard();
                }
            }
            var dboard = (NDashboard)pitem.Data;
            // The save handler reads this name for both the dashboard file and its preview file.
            dboard.Name = pitem.Name;
            try
            {
                var dpwindow = new ICSharpCode.XamlDesigner.MainWindow();

                dpwindow.Init(ICSharpCode.XamlDesigner.DesignerType.Dashboard, ips, ifsp);

                dpwindow.OnSave += (object source, NDashboard dboard2) =>
                {
                    // The name comes from the captured original dashboard, but the content and
                    // preview image come from the instance the window passes to the handler.
                    ips.SaveFile("Dashboards", dboard.Name, dboard2.Save(), dboard.Name + DashboardModule.subFileExtensin, dboard2.PreviewImage);
                };
                dpwindow.Open(dboard);

                dpwindow.Show();
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public void Cancel()
        {
        }
    }
}
