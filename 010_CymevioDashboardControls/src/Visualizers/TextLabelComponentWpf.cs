/*
 * WPF visualizer that shows a TextDComponent in a label. The component comes either from the
 * constructor, which also redraws on each property change, or from LoadVisualizer, which also sets
 * it as DataContext. _VisualizeItem applies font, alignments, a vertical two-colour gradient
 * background and the foreground. Outside design mode with ids available, it renders the content
 * through BaseRenderer; otherwise it shows the raw content. It then rotates the label 90 degrees
 * for vertical orientation.
 */
using Cymevio.Dashboard.Core;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic.Renderer;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Object;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public partial class TextLabelComponentWpf : BaseComponentWpf
    {
        private BaseRenderer textRenderer = new BaseRenderer();

        /// <summary>
        /// Set either by the constructor or by LoadVisualizer, whichever runs last.
        /// </summary>
        public TextDComponent textcomp;

        public TextLabelComponentWpf()
        {
            InitializeComponent();
            CanTransform = true;
        }

        public TextLabelComponentWpf(TextDComponent obj)
        {
            InitializeComponent();
            CanTransform = true;
            this.Tag = obj;
            textcomp = obj;
            textcomp.PropertyChanged += txtItem_PropertyChanged;
        }

        private void txtItem_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        public override void LoadVisualizer()
        {
            // Null when comp is not a TextDComponent; _VisualizeItem then does nothing.
            textcomp = comp as TextDComponent;
            this.DataContext = textcomp;
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (textcomp == null)
            {
                return;
            }

            // Font errors are swallowed so the rest of the styling still applies. FirstOrDefault
            // yields null when no installed family's Source equals the font name.
            try
            {
                textLabel.FontSize = textcomp.Font.Size;
                textLabel.FontFamily = Fonts.SystemFontFamilies.Where(x => x.Source == textcomp.Font.Name).FirstOrDefault();
            }
            catch (Exception)
            {
            }

            // None keeps the current alignment. Other values map by member name, for example
            // Center to VerticalAlignment.Center; a name with no WPF match makes Enum.Parse throw.
            if (textcomp.VerticalAlignment != Cymevio.Dashboard.Core.Style.VerticalAlignment.None)
            {
                this.textLabel.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), textcomp.VerticalAlignment.ToString());
            }

            if (textcomp.HorizontalAlignment != Cymevio.Dashboard.Core.Style.HorizontalAlignment.None)
            {
                this.textLabel.HorizontalContentAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), textcomp.HorizontalAlignment.ToString());
            }

            // The gradient runs top to bottom: from (0.5, 0), the top centre, to (0.5, 1), the
            // bottom centre, in coordinates relative to the label.
            this.textLabel.Background = new LinearGradientBrush(
                textcomp.BackColor1, 
                textcomp.BackColor2, 
                new Point(0.5, 0), 
                new Point(0.5, 1));

            this.textLabel.Foreground =
                MediaUtility.ConvertToBrush(textcomp.ForeColor);

            if (!DesignMode && ids != null)
            {
                var param = ids.GetPrameters();

                textRenderer.Content = textcomp.Content;
                // Reset before every render.
                textRenderer.ContentRendered = "";
                textRenderer.Render(ids, param);

                this.textLabel.Text = textRenderer.ContentRendered;
            }
            else
            {
                this.textLabel.Text = textcomp.Content;
            }

            if (textcomp.TextOrientation ==
                Cymevio.Dashboard.Core.Data.NOrientation.Vertical)
            {
                // Vertical turns the text 90 degrees clockwise; any other orientation sets 0,
                // which undoes an earlier rotation.
                this.Transform(90);
            }
            else
            {
                this.Transform(0);
            }
        }

        /// <summary>
        /// A LayoutTransform lets layout measure the rotated size; UpdateLayout applies it at once.
        /// </summary>
        public void Transform(double angle)
        {
            var rotate = new System.Windows.Media.RotateTransform();
            rotate.Angle = angle;
            this.textLabel.LayoutTransform = rotate;
            this.textLabel.UpdateLayout();
        }
    }
}
