/*
 * A workbench control that hosts the command list editor. InitControl first runs the base setup
 * with the parent form, connection, dock item, services, item and data. It then creates a
 * ProcessDefinitionCtrl, adds it as a child and binds it to a ProcessContainerViewModel built from
 * the service provider and the project item.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.CmdRunner.Core.View;
using Cymevio.CmdRunner.Core.ViewModel;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.CmdRunner.Start;
using Cymevio.Common.Gui;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;

namespace Cymevio.CmdRunner.Start.Controls
{
    public class CommandListCtrl : BaseWorkControlWpf
    {




        public CommandListCtrl()
        {
            
        }

        public override void InitControl(BaseModule module, ConnectionData cd,
            WinForms.Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {

            // Runs before the child is created, so the base control is ready to receive it.
            InitBaseControl(parent, cd, dockItem, ifsp, pitem, data);
     
             ProcessDefinitionCtrl pdc = new ProcessDefinitionCtrl();
             AddChild(pdc);

             // The view model is built from pitem, not from the data argument.
             var pcm1 = new ProcessContainerViewModel(ifsp, pitem);

             // Bound after AddChild, so the child is already in the control when it gets its view
             // model.
             pdc.Init(pcm1);

        }
    }
}
