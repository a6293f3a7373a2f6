using System.Windows.Controls;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.CmdRunner.Core.Logic;
using Cymevio.CmdRunner.Core.View;
using Cymevio.CmdRunner.Core.ViewModel;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using WinForms = System.Windows.Forms;

namespace Cymevio.CmdRunner.Controls
{
    /// <summary>
    /// One run (the item's Data, a ProcessExecuter): the state of each program with Stop above,
    /// the log of their output and exit codes below.
    /// </summary>
    public class CommandLogWinCtrl : BaseWorkControlWpf
    {
        public override void InitControl(BaseModule module, ConnectionData cd,
            WinForms.Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            base.InitControl(module, cd, parent, dockItem, ifsp, pitem, data);

            ProcessExecuter pe = pitem.Data as ProcessExecuter;
            if (pe == null)
                return;

            ProcessStatusCtrl psc = new ProcessStatusCtrl();
            psc.Init(new ProcessStatusViewModel(pe.Statuses), GetType(), mainService, ifsp);
            psc.Tag = pe;
            psc.Height = 150;
            DockPanel.SetDock(psc, Dock.Top);

            ProcessLogCtrl plc = new ProcessLogCtrl();
            plc.Init(new ProcessLogViewModel(pe));

            DockPanel panel = new DockPanel();
            panel.Children.Add(psc);
            panel.Children.Add(plc);
            AddChild(panel);
        }
    }
}
