/*
 * Image widget for the designer, showing an image placeholder bound to an ImageDComponent found by
 * id in the shell or newly created.
 */
#region



#region

using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

#endregion

#endregion

namespace Cymevio.Dashboard.Designer
{
	public partial class ImageWidget
	{
		public ImageWidget()
		{
			this.InitializeComponent();
            //reset the compvis
            this.BaseComponentWpf = new DesignComponentWpf("Image_Placeholder.png");
            // CompVis is the visualizer element from the XAML; InitControl later hands it the
            // design component and the data.
            this.BaseCompVis = this.CompVis;
		}

        protected override void _Init(Guid id)
        {
            this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<ImageDComponent>(id);
        }

        public override void CreateComponentData(Guid id)
        {
            this.ComponentData = new ImageDComponent();
            this.ComponentData.Id = id;

        }
	}
}
