/*
 * Hosts the same inner data editor control for viewing. All of the setup is left to that control.
 * Unlike the designer, it passes the message service and project service to the control. It does
 * not track dirty state or handle saving itself.
 */
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// DataEditorViewer
    /// </summary>
    public partial class DataEditorViewerWpf : Cymevio.Base.Controls.Wpf.BaseWorkControlWpf
    {
        /// <summary>
        /// DataEditorViewer (ctor)
        /// </summary>
        public DataEditorViewerWpf()
        {
            InitializeComponent();
        }

        public void Init(Cymevio.Framework.Services.IMainService mainService, IMessageService ims, IProjectService ips, DatabaseProvider provider, DbTable dbo, DataTable dt, NEntityEditor deform)
        {
            // All arguments are forwarded unchanged.
            dataEditorCtrl.Init(mainService, ims, ips, provider, dbo, dt, deform);
        }
    }
}
