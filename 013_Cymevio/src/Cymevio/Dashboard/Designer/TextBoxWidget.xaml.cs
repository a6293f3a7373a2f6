/*
 * Designer widget for text boxes. _Init looks up the TextBoxDComponent from the shell by id.
 * CreateComponentData seeds a new box with four centered TextDComponent items that alternate a
 * size-48 number with a size-16 caption.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Style;
using System;

namespace Cymevio.Dashboard.Designer
{
  [Serializable]
  public partial class TextBoxWidget : BaseWidgetView
  {
    public TextBoxWidget()
    {
      this.InitializeComponent();
      this.BaseComponentWpf = new DesignComponentWpf("TextBox_Placeholder.PNG");
      // This is set after InitializeComponent, which creates the CompVis element.
      this.BaseCompVis = this.CompVis;
    }

    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<TextBoxDComponent>(id);

    public override void CreateComponentData(Guid id)
    {
      // The box is filled completely and only assigned to ComponentData at the end.
      TextBoxDComponent textBoxDcomponent = new TextBoxDComponent();
      TextDComponent textDcomponent1 = new TextDComponent();
      // Each item gets its own new Guid, so the four entries carry distinct ids.
      textDcomponent1.CreateNewGuid();
      textDcomponent1.FontSize = 48f;
      textDcomponent1.HorizontalAlignment = Cymevio.Dashboard.Core.Style.HorizontalAlignment.Center;
      textDcomponent1.Content = "789";
      // This item is added first, so the size-48 "789" line leads and its size-16 caption follows.
      textBoxDcomponent.Items.Add(textDcomponent1);
      TextDComponent textDcomponent2 = new TextDComponent();
      textDcomponent2.CreateNewGuid();
      textDcomponent2.FontSize = 16f;
      textDcomponent2.HorizontalAlignment = Cymevio.Dashboard.Core.Style.HorizontalAlignment.Center;
      textDcomponent2.Content = "LOREM IPSUM";
      textBoxDcomponent.Items.Add(textDcomponent2);
      // The third and fourth items repeat the first pair's sizes and alignment with a different
      // number.
      TextDComponent textDcomponent3 = new TextDComponent();
      textDcomponent3.CreateNewGuid();
      textDcomponent3.FontSize = 48f;
      textDcomponent3.HorizontalAlignment = Cymevio.Dashboard.Core.Style.HorizontalAlignment.Center;
      textDcomponent3.Content = "246";
      textBoxDcomponent.Items.Add(textDcomponent3);
      TextDComponent textDcomponent4 = new TextDComponent();
      textDcomponent4.CreateNewGuid();
      textDcomponent4.FontSize = 16f;
      textDcomponent4.HorizontalAlignment = Cymevio.Dashboard.Core.Style.HorizontalAlignment.Center;
      textDcomponent4.Content = "LOREM IPSUM";
      textBoxDcomponent.Items.Add(textDcomponent4);
      this.ComponentData = textBoxDcomponent;
    }
  }
}
