/*
 * Frames a dashboard visualizer in a titled, styled card: InitVisualizer binds the card to the
 * component, places the visualizer in row 2 of the main grid, wrapping WinForms controls in a
 * WindowsFormsHost, and styles the border. Each later property change on the component restyles
 * the card through DoStyle.
 */
#region

#region

using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

#endregion

#endregion

namespace Cymevio.Dashboard.Designer
{
    public partial class ComponentVisualizerWpf : UserControl
    {
        /// <summary>
        /// Kept so the PropertyChanged handler can restyle from this component rather than from the
        /// event sender.
        /// </summary>
        private BaseDComponent basecomp;

        public ComponentVisualizerWpf()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Transform flag
        /// </summary>
        public bool CanTransform { get; set; }

        public void InitVisualizer(Cymevio.Dashboard.Controls.Visualizers.IVisualizerControl ivisctrl, BaseDComponent basecomp)
        {
            // assign DataContext to the Component data which is basically the GC's data context
            this.DataContext = basecomp;
            this.basecomp = basecomp;
            // Removing the handler first keeps one subscription when the same component is passed
            // in again.
            this.basecomp.PropertyChanged -= Basecomp_PropertyChanged;
            this.basecomp.PropertyChanged += new PropertyChangedEventHandler(Basecomp_PropertyChanged);

            // Only an exact empty string collapses the subtitle row; a null SubTitle leaves the
            // layout as it is.
            if (this.basecomp.SubTitle == string.Empty)
            {
                this.rowSubtitle.Height = new GridLength(0);
                this.lbSubtitle.Visibility = Visibility.Hidden;

                this.rowTitle.Height = new GridLength(26);
            }
            this.toolBar.Visibility = (basecomp.ShowTitle) ? Visibility.Visible : Visibility.Collapsed;

            UIElement uic = null;
            // WinForms visualizers are docked to fill and hosted in a WindowsFormsHost. Every other
            // visualizer is handled as BaseComponentWpf.
            if (ivisctrl is System.Windows.Forms.UserControl)
            {
                (ivisctrl as System.Windows.Forms.UserControl).Dock = System.Windows.Forms.DockStyle.Fill;
                uic = new System.Windows.Forms.Integration.WindowsFormsHost { Child = ivisctrl as System.Windows.Forms.UserControl };
            }
            else
            {
                // Any visualizer that is neither a WinForms UserControl nor a BaseComponentWpf
                // gives null here and the next line throws.
                BaseComponentWpf baseComponentWpf = ivisctrl as BaseComponentWpf;
                baseComponentWpf.Margin = new Thickness(0, -1, 0, -1);
                this.CanTransform = baseComponentWpf.CanTransform;
                uic = baseComponentWpf;
            }


            // styling errors are ignored
            try
            {
                // Any exception from styling is swallowed, so the visualizer is still added below.
                this.DoStyle(basecomp);
            }
            catch (Exception)
            {

            }

            this.mainGrid.Children.Add(uic);
            Grid.SetColumn(uic, 0);
            Grid.SetRow(uic, 2);
        }

        void Basecomp_PropertyChanged(object sender, PropertyChangedEventArgs pce)
        {
            // Showing the subtitle first and then calling DoStyle means a SubTitle set to empty
            // ends collapsed again: rows become 12 and 14, then DoStyle resets them to 0 and 26.
            if (pce.PropertyName == "SubTitle")
            {
                this.rowSubtitle.Height = new GridLength(12);
                this.lbSubtitle.Visibility = Visibility.Visible;

                this.rowTitle.Height = new GridLength(14);
            }
            // Every other property change just restyles; exceptions here are not caught and reach
            // the code that raised the event.
            this.DoStyle(basecomp);
        }

        private void DoStyle(BaseDComponent basecomp)
        {
            // show hide Title and SubTitle
            if (basecomp.SubTitle == string.Empty)
            {
                this.rowSubtitle.Height = new GridLength(0);
                this.lbSubtitle.Visibility = Visibility.Hidden;

                this.rowTitle.Height = new GridLength(26);
            }
            this.toolBar.Visibility = (basecomp.ShowTitle) ? Visibility.Visible : Visibility.Collapsed;

            // clean style Parent Content Bar
            this.contentBarBorder.Effect = null;
            this.mainGrid.Margin = new Thickness(0);

            // NBorderStyle
            if (basecomp.Border == Core.Data.NBorderStyle.Shadow)
            {
                this.contentBarBorder.CornerRadius = new CornerRadius(basecomp.CornerRadius);
                this.contentBarBorder.BorderThickness = new Thickness(basecomp.BorderThickness);

                // Shadow style: the component's radius and thickness plus a dark gray drop shadow
                // 3 units deep; Background is left unchanged.
                DropShadowEffect dse = new DropShadowEffect();
                dse.ShadowDepth = 3;
                dse.Color = Colors.DarkGray;
                this.contentBarBorder.Effect = dse;
            }
            else if (basecomp.Border == Core.Data.NBorderStyle.RoundedRect)
            {
                this.contentBarBorder.Effect = null;
                this.contentBarBorder.Background = Brushes.White;

                // RoundedRect: white background with the component's corner radius and border
                // thickness, no shadow.
                this.contentBarBorder.CornerRadius = new CornerRadius(basecomp.CornerRadius);
                this.contentBarBorder.BorderThickness = new Thickness(basecomp.BorderThickness);
            }
            else if (basecomp.Border == Core.Data.NBorderStyle.None)
            {
                // no border, but rounded is okay
                this.contentBarBorder.Effect = null;
                this.contentBarBorder.Background = Brushes.White;

                // None: zero thickness but the corner radius is kept, so the white background can
                // still be rounded.
                this.contentBarBorder.BorderThickness = new Thickness(0);
                this.contentBarBorder.CornerRadius = new CornerRadius(basecomp.CornerRadius);
            }
        }

        /// <summary>
        /// Create Rotation LayoutTransform
        /// </summary>
        /// <param name="angle"></param>
        public void Transform(double angle)
        {
            RotateTransform rt = new RotateTransform();
            rt.Angle = angle;
            // LayoutTransform, unlike RenderTransform, is applied before layout, so at 90 degrees
            // the card's measured width and height swap; each call replaces the previous rotation.
            this.LayoutTransform = rt;
        }
    }
}
