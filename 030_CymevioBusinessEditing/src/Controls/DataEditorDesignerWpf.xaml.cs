/*
 * Hosts an inner data editor control and saves the editor definition of a project item whenever
 * that control saves. Init hands the services, table schema and data to the inner control. It then
 * mirrors the inner control's dirty flag onto this control. On each save it serializes the
 * NEntityEditor into the item's stream and writes that stream through the project service under
 * the item's module and name.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// DataEditorDesigner
    /// </summary>
    public partial class DataEditorDesignerWpf : Cymevio.Base.Controls.Wpf.BaseWorkControlWpf
    {
        /// <summary>
        /// DataEditorDesigner (ctor)
        /// </summary>
        public DataEditorDesignerWpf()
        {
            InitializeComponent();
        }

        public void Init(Cymevio.Framework.Services.IMainService mainService, IProjectService ips, ProjectItem item, DatabaseProvider provider, DbTable dbo, DataTable dt, NEntityEditor deform)
        {
            dataEditorCtrl.VerticalAlignment = VerticalAlignment.Stretch;
            dataEditorCtrl.HorizontalAlignment = HorizontalAlignment.Stretch;

            dataEditorCtrl.Init(mainService, provider, dbo, dt, deform);
            // Unsubscribing first means repeated Init calls leave exactly one dirty-state handler
            // attached.
            dataEditorCtrl.OnEditorChange -= DataEditorCtrl_OnEditorChange;
            dataEditorCtrl.OnEditorChange += DataEditorCtrl_OnEditorChange;
            dataEditorCtrl.Saving += delegate (Object sender, SaveEventSource e)
            {
                // The stream is stored on the item first, so the item holds the same bytes that
                // are written to the file.
                item.DataAsStream = deform.SaveAsStream<NEntityEditor>();
                ips.SaveFile(item.ModuleName, item.Name, item.DataAsStream);
            };
        }

        private void DataEditorCtrl_OnEditorChange(object sender, bool isDirty)
        {
            // Passes the inner editor's dirty state through unchanged, so the host sees unsaved
            // edits.
            this.IsDirty = isDirty;
        }
    }
}
