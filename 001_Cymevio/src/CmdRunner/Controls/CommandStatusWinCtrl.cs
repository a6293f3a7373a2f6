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
    /// Work control of the "Running Lists" module: the runs of this session. Stop stops the
    /// selected run; a double click opens its status and log (CommandLogWinCtrl). Above them the
    /// module's commands (View, Continue) run on the selected run, as a module explorer runs them.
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

            // The run as the double click hands it on: an item whose Data is the ProcessExecuter.
            BaseModule runs = module.Clone(cd, null);
            ToolBar bar = new ToolBar();
            foreach (BaseAppCommand cmd in runs.Commands)
            {
                Button btn = new Button { Content = cmd.Title, ToolTip = cmd.Tooltip };
                btn.Click += (s, e) =>
                {
                    ProcessExecuter pe = psc.Tag as ProcessExecuter;
                    if (pe != null)
                        mainService.ExecuteItem(new ProjectItem { Name = pe.Title, Data = pe }, runs, cmd);
                };
                bar.Items.Add(btn);
            }
            DockPanel.SetDock(bar, Dock.Top);

            DockPanel panel = new DockPanel();
            panel.Children.Add(bar);
            panel.Children.Add(psc);
            AddChild(panel);
        }
    }
}
