/*
 * Picks a setup dialog from the component's runtime type, with a common dialog as fallback, loads
 * the component into it and shows it; nothing is returned to the caller.
 */
#region

using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Designer.Dialogs;

#endregion

namespace Cymevio.Dashboard.Designer
{
    /// <summary>
    /// Creates and shows the setup dialogs for dashboard components.
    /// </summary>
    public class DialogFactory
    {
        public static void ShowComponentSettings(Control ctrl, BaseDComponent comp, IProjectService ips,
            IDashboardService ids)
        {
            // Type checks below run in order and the first match wins; a null comp matches none
            // and falls to CommonSetupDialog.
            BaseSetupDialog dialog = null;
            // Null when ctrl does not implement IDWidget; only the HTML and image dialogs receive
            // it.
            var idwidget = ctrl as IDWidget;
            // TextComponent
            if (comp is TextDComponent)
            {
                dialog = new TextSetupDialog();
            }
            else if (comp is HtmlTextDComponent)
            {
                dialog = new HtmlTextSetupDialog(idwidget);
            }
            else if (comp is ImageDComponent)
            {
                dialog = new ImageSetupDialog(idwidget);
            }
            else if (comp is UriDComponent)
            {
                dialog = new WebSetupDialog();
            }
            else if (comp is ParameterDComponent)
            {
                dialog = new ParameterSetupDialog(ids);
            }
            else if (comp is TextBoxComponent)
            {
                dialog = new TextBoxSetupDialog(ids);
            }
            // CommonSetupDialog
            else
            {
                dialog = new CommonSetupDialog(ips, ids, comp);
            }
            if (dialog != null)
            {
                // Data is loaded before the dialog is shown, so it opens with the component's
                // current values.
                dialog.InitData(comp);
                dialog.ShowDialog();
            }
        }
    }
}
