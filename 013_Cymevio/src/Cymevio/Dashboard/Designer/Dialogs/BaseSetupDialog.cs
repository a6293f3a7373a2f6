/*
 * Settings dialogs for dashboard components, all built on one form whose property grid edits the
 * component object itself, so changes apply as they are made and OK only closes the form.
 * Subclasses with sub-items call ShowItems after base InitData to add a list headed by the
 * component, where Add and Remove change the component's own item list. Some subclasses redraw a
 * widget or the whole dashboard once the form has closed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Dashboard.Designer.Dialogs
{
    /// <summary>
    /// Settings of a dashboard component: a property grid that edits the component in place (its
    /// widget redraws on each change). Subclasses add a list of the component's sub-items.
    /// </summary>
    public class BaseSetupDialog : Form
    {
        protected readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        protected BaseDComponent component;

        public BaseSetupDialog()
        {
            Text = "Settings";
            Size = new Size(460, 560);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            bottom.Controls.Add(ok);
            AcceptButton = ok;
            // Added before the bottom bar, the grid keeps child index 0; WinForms docks from the
            // highest index down, so the grid is laid out last and fills what the bar and any
            // later left panel leave.
            Controls.Add(propertyGrid);
            Controls.Add(bottom);
        }

        /// <summary>
        /// Must run before ShowItems, whose list starts with component.
        /// </summary>
        public virtual void InitData(BaseDComponent comp)
        {
            component = comp;
            Text = comp.Title + " - Settings";
            propertyGrid.SelectedObject = comp;
        }

        /// <summary>
        /// Lists the component and its sub-items on the left; the grid edits the selected entry.
        /// New entries are created with itemType's parameterless constructor.
        /// </summary>
        protected void ShowItems(IList items, Type itemType)
        {
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            // The component shows in parentheses, e.g. one titled Sales reads "(Sales)"; other
            // entries take their text from ItemText.
            list.Format += (s, e) => e.Value = e.ListItem == component ? "(" + component.Title + ")" : ItemText(e.ListItem);
            // Rebuilds the list from items with the component always at index 0; Add and Remove
            // call it after changing items so the two stay in step.
            Action fill = () =>
            {
                list.Items.Clear();
                list.Items.Add(component);
                foreach (object item in items)
                    list.Items.Add(item);
            };
            list.SelectedIndexChanged += (s, e) => propertyGrid.SelectedObject = list.SelectedItem;
            // Each grid edit refreshes the list so entries are redrawn with the values just
            // changed.
            propertyGrid.PropertyValueChanged += (s, e) => list.Refresh();

            var add = new Button { Text = "Add" };
            add.Click += (s, e) =>
            {
                // itemType needs a public parameterless constructor, or Activator throws; the new
                // item goes straight into the component's list, and selecting it below puts it in
                // the grid.
                object item = Activator.CreateInstance(itemType);
                items.Add(item);
                fill();
                list.SelectedItem = item;
            };
            var remove = new Button { Text = "Remove" };
            remove.Click += (s, e) =>
            {
                // The component at index 0 is not in items, so it cannot be removed; with nothing
                // selected the click does nothing.
                if (list.SelectedItem == null || list.SelectedItem == component)
                    return;
                items.Remove(list.SelectedItem);
                fill();
                // Falls back to the component entry so the grid stops showing the removed item.
                list.SelectedIndex = 0;
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            buttons.Controls.Add(add);
            buttons.Controls.Add(remove);
            var left = new Panel { Dock = DockStyle.Left, Width = 170 };
            left.Controls.Add(list);
            left.Controls.Add(buttons);
            Controls.Add(left);
            // Widens the form by the panel so the grid keeps its width: 460 becomes 630.
            Width += left.Width;
            fill();
            list.SelectedIndex = 0;
        }

        /// <summary>
        /// A BaseDComponent shows its Content, a ParameterItem its Name; when that is empty, or the
        /// item is neither, the type name is shown, e.g. "TextDComponent".
        /// </summary>
        private static string ItemText(object item)
        {
            var text = item as BaseDComponent;
            var parameter = item as Core.Parameters.ParameterItem;
            string name = text != null ? text.Content : parameter != null ? parameter.Name : null;
            return string.IsNullOrEmpty(name) ? item.GetType().Name : name;
        }
    }

    public class TextSetupDialog : BaseSetupDialog
    {
    }

    public class WebSetupDialog : BaseSetupDialog
    {
    }

    /// <summary>
    /// Redraws the widget given when the dialog closes.
    /// </summary>
    public class ImageSetupDialog : BaseSetupDialog
    {
        private readonly IDWidget widget;

        public ImageSetupDialog(IDWidget widget)
        {
            this.widget = widget;
        }

        /// <summary>
        /// Runs however the form was closed, so the widget redraws from whatever the grid left in
        /// the component.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (widget != null)
                widget.VisualizeItem();
        }
    }

    public class HtmlTextSetupDialog : ImageSetupDialog
    {
        public HtmlTextSetupDialog(IDWidget widget) : base(widget)
        {
        }
    }

    /// <summary>
    /// Edits the parameters of a filter widget; the dashboard redraws with them on close.
    /// </summary>
    public class ParameterSetupDialog : BaseSetupDialog
    {
        private readonly IDashboardService ids;

        public ParameterSetupDialog(IDashboardService ids)
        {
            this.ids = ids;
        }

        public override void InitData(BaseDComponent comp)
        {
            base.InitData(comp);
            // comp must be a ParameterDComponent or the cast throws; new entries are ParameterItem
            // instances.
            ShowItems(((ParameterDComponent)comp).Items, typeof(Core.Parameters.ParameterItem));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (ids != null)
                ids.RefreshAll();
        }
    }

    /// <summary>
    /// Edits the text items of a text box widget; the dashboard redraws with them on close.
    /// </summary>
    public class TextBoxSetupDialog : BaseSetupDialog
    {
        private readonly IDashboardService ids;

        public TextBoxSetupDialog(IDashboardService ids)
        {
            this.ids = ids;
        }

        public override void InitData(BaseDComponent comp)
        {
            base.InitData(comp);
            ShowItems(((TextBoxComponent)comp).Items, typeof(TextDComponent));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (ids != null)
                ids.RefreshAll();
        }
    }
}
