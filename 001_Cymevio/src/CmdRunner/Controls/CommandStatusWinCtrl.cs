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
    /// Work control of the "Running Lists" module: the runs of this session. Stop stops the
    /// selected run; a double click opens its status and log (CommandLogWinCtrl).
    /// </summary>
    public class CommandStatusWinCtrl : BaseWorkControlWpf
    {
        public override void InitControl(BaseModule module, ConnectionData cd,
            WinForms.Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            base.InitControl(module, cd, parent, dockItem, ifsp, pitem, data);

            ProcessStatusCtrl psc = new ProcessStatusCtrl();
            psc.Init(new ProcessStatusViewModel(ProcessExecuterContainer.Instance.Items), typeof(CommandLogWinCtrl), mainService, ifsp);
            psc.processList.SelectionChanged += (s, e) => psc.Tag = psc.processList.SelectedItem;
            AddChild(psc);
        }
    }
}
