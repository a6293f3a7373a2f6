/*
 * Hosts one dashboard visualizer inside a titled, styled frame and switches between that content
 * and a status text while data loads or fails. AddVisualizer must run first: it fills the title
 * rows, wraps a Windows Forms control in a WindowsFormsHost or uses a WPF component directly,
 * applies the component's border style and places the result in row 1 of mainGrid. BeginLoad and
 * EndLoad then toggle the content against tbInfo. OnError stores the exception and writes an
 * "#ERROR:" text that EndLoad checks, so a failure stays on screen until the next BeginLoad. The
 * error button opens a dialog for the stored exception.
 */
using Cymevio.Dashboard.Controls.Dialogs;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Controls.Visualizers;

using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows;
using System;

namespace Cymevio.Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for ComponentVisualizerWpf.xaml
    /// </summary>
    public partial class ComponentVisualizerWpf : UserControl, IComponentVisualizer
    {
        #region Class Data

        private IDWidget idwidget;
        private UIElement ui;
        private Exception error;

        #endregion

        #region Class Interface

        public ComponentVisualizerWpf()
        {
            InitializeComponent();

            btnErrorInfo.Visibility = Visibility.Collapsed;
            
            VerticalAlignment = VerticalAlignment.Stretch;
            HorizontalAlignment = HorizontalAlignment.Stretch;
        }

        public bool CanTransform { get; set; }

        public bool PresentationMode { get; set; }

        public void AddVisualizer(IVisualizerControl ivis, BaseDComponent basecomp)
        {
            // The cast throws InvalidCastException when the visualizer does not implement
            // IDWidget, before any layout is changed.
            idwidget = (IDWidget)ivis;

            toolBar.Visibility = basecomp.ShowTitle ? Visibility.Visible : Visibility.Collapsed;
            lbTitle.Content = basecomp.Title;
            lbSubtitle.Content = basecomp.SubTitle;

            // Only an empty subtitle collapses its row; a null subtitle leaves both rows at their
            // XAML heights.
            if (basecomp.SubTitle == String.Empty)
            {
                rowSubtitle.Height = new System.Windows.GridLength(0);
                lbSubtitle.Visibility = Visibility.Collapsed;
                rowTitle.Height = new System.Windows.GridLength(26); ;
            }


            // Any visualizer that is not a Windows Forms UserControl must be a BaseComponentWpf,
            // or the cast below throws.
            if (ivis is System.Windows.Forms.UserControl)
            {
                System.Windows.Forms.UserControl uc = (System.Windows.Forms.UserControl)ivis;
                uc.Dock = System.Windows.Forms.DockStyle.Fill;
                ui = GetWinHost(uc);
            }
            else
            {
                BaseComponentWpf c = (BaseComponentWpf)ivis;
                c.Margin = new Thickness(0);
                c.Background = new SolidColorBrush(Colors.Transparent) { Opacity = 0.5 };
                // CanTransform is copied only on the WPF branch; a hosted Windows Forms control
                // leaves it at its earlier value, false by default.
                CanTransform = c.CanTransform;
                ui = c;
            }

            // Styling runs before the content is added, so the frame already has its gradient,
            // border and effect when it first shows.
            DoStyle(basecomp);

            mainGrid.Children.Add(ui);
            Grid.SetColumn(ui, 0);
            Grid.SetRow(ui, 1);
        }

        /// <summary>
        /// Wraps any Windows Forms control in a host that stretches to its cell; together with
        /// DockStyle.Fill the control tracks the cell's size.
        /// </summary>
        public static WindowsFormsHost GetWinHost(System.Windows.Forms.Control ctrl)
        {
            return new WindowsFormsHost()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Child = ctrl
            };
        }

        /// <summary>
        /// The gradient runs from top (0.5, 0) to bottom (0.5, 1), BackColor1 to BackColor2. A
        /// Border value outside the three handled styles gets only the gradient and the transparent
        /// border background.
        /// </summary>
        private void DoStyle(BaseDComponent basecomp)
        {
            // Style
            mainGrid.Background = new LinearGradientBrush(basecomp.BackColor1, basecomp.BackColor2,
                                                            new Point(0.5, 0), new Point(0.5, 1));

            contentBarBorder.Background = Brushes.Transparent;

            if (basecomp.Border == NBorderStyle.RoundedBorder)
            {
                contentBarBorder.CornerRadius = new CornerRadius(basecomp.CornerRadius);
                contentBarBorder.BorderBrush = new SolidColorBrush(basecomp.BorderColor);

                // The shadow is three units deep and takes the border colour, so a red border
                // casts a red shadow.
                DropShadowEffect ef = new DropShadowEffect();
                ef.ShadowDepth = 3;
                ef.Color = basecomp.BorderColor;
                contentBarBorder.Effect = ef;
            }
            else if(basecomp.Border == NBorderStyle.Borderless)
            {
                contentBarBorder.Effect = null;
                contentBarBorder.CornerRadius = new CornerRadius(basecomp.CornerRadius);
                contentBarBorder.BorderThickness = new Thickness(basecomp.BorderThickness);
                contentBarBorder.BorderBrush = MediaUtility.ConvertToBrush(basecomp.BorderColor);
            }
            else if (basecomp.Border == NBorderStyle.Invisible)
            {
                contentBarBorder.Effect = null;
                mainGrid.Margin = new Thickness(0);
                contentBarBorder.BorderThickness = new Thickness(0);
                contentBarBorder.Background = Brushes.Transparent;
            }
        }

        /// <summary>
        /// LayoutTransform rotates before layout, so the parent reserves the rotated bounds: at 90
        /// degrees a 200×100 control takes a 100×200 slot.
        /// </summary>
        public void Transform(double angle)
        {
            RotateTransform rt = new RotateTransform();
            rt.Angle = angle;

            LayoutTransform = rt;
        }
        #endregion

        #region Error handling

        public void OnError(Exception exp)
        {
            btnErrorInfo.Visibility = Visibility.Visible;
            this.error = exp;
            // The "#ERROR:" prefix is the marker EndLoad tests.
            tbInfo.Text = "#ERROR: Houston, we have had a problem." + Environment.NewLine +
                                    "Please, see the error message for more details!";
        }

        #endregion

        #region IVisualization Members

        public void BeginLoad()
        {
            if (ui != null)
                ui.Visibility = Visibility.Collapsed;
            tbInfo.Visibility = Visibility.Visible;
            // Overwriting the text also removes any "#ERROR:" marker, so a new load cycle can show
            // content again.
            tbInfo.Text = "Loading...";
        }

        public void EndLoad()
        {
            // After OnError the content stays hidden and the error text stays visible.
            if (tbInfo.Text.ToString().StartsWith("#ERROR:"))
                return;
            if (ui != null)
            ui.Visibility = Visibility.Visible;
            tbInfo.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region EventHandler

        /// <summary>
        /// The button is collapsed until OnError runs, so the dialog normally gets the stored
        /// exception; ShowDialog blocks until the dialog closes.
        /// </summary>
        private void btnErrorInfo_Click(object sender, RoutedEventArgs e)
        {
            ErrorInfoWpf eif = new ErrorInfoWpf();
            eif.ShowInTaskbar = true;
            eif.Init(this.error);
            eif.ShowDialog();
        }
        #endregion


    }
}
