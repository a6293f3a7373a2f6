/*
 * Shows an HtmlTextDComponent in WPF. Each redraw paints a vertical two-colour gradient
 * background, sets the foreground colour, and displays the item's Content after it has been
 * rendered against the dashboard's request parameters. The item comes from the object constructor,
 * which also redraws on each PropertyChanged, or from InitControl; every redraw reads txtItem, so
 * one of them must have run first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Controls.Components;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Logic.Renderer;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for HtmlComponentWpf.xaml
    /// </summary>
    public partial class HtmlComponentWpf : BaseComponentWpf
    {
        public HtmlTextDComponent txtItem;
        /// <summary>
        /// Reused on every redraw; Content is replaced before each Render, so nothing from an
        /// earlier pass remains.
        /// </summary>
        BaseRenderer textRenderer = new BaseRenderer();
        public HtmlComponentWpf()
        {
            InitializeComponent();
            this.CanTransform = true;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so it repeats
        /// InitializeComponent and the CanTransform setting itself.
        /// </summary>
        public HtmlComponentWpf(object obj)
        {
            InitializeComponent();
            CanTransform = true;
            this.Tag = obj;
            this.txtItem = (HtmlTextDComponent)obj;
            this.txtItem.PropertyChanged += new PropertyChangedEventHandler(txtItem_PropertyChanged);
        }
        void txtItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.VisualizeItem();
        }

        #region Component View

        public override void InitControl(Cymevio.Business.Framework.IDashboardService dbService, Cymevio.Business.Framework.IProjectService ips, Cymevio.Framework.Services.IMainService mainService, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, Cymevio.Dashboard.Core.Data.BaseDComponent vitem)
        {

            base.InitControl(dbService, ips, mainService, ifsp, vitem);
            // The as cast leaves txtItem null for any other component type, and the next redraw
            // would then throw on its first property read.
            txtItem = vitem as HtmlTextDComponent;

        }
        public override void LoadVisualizer()
        {
        }

        protected override void _VisualizeItem(bool designMode)
        {

            // In relative brush coordinates, points (0.5, 0) and (0.5, 1) give a top-to-bottom
            // blend from BackColor1 at the top to BackColor2 at the bottom.
            this.TextLabel.Background = new LinearGradientBrush(this.txtItem.BackColor1,
                            this.txtItem.BackColor2, new System.Windows.Point(0.5, 0), new System.Windows.Point(0.5, 1));
            this.TextLabel.Foreground = this.txtItem.ForeColor.ConvertToBrush();

            this.textRenderer.Content = this.txtItem.Content;
            // Render produces ContentRendered from Content and the request parameters, so it must
            // come before the text is assigned below.
            this.textRenderer.Render(this.ids, ids.GetPrameters());

            this.TextLabel.Text = this.textRenderer.ContentRendered;

        }
        #endregion
        private void lbText_Click(object sender, EventArgs e)
        {

        }

    }
}
