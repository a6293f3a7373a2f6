/*
 * Edits an object in a property grid. Visualize only shows an object. Init also keeps the project
 * service and the item and shows the item's Data; after that, OK serializes Data to XML and saves
 * it into the project under the item's module and name before closing. The grid changes Data in
 * place, so Cancel closes without saving, but the edits stay on the object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

namespace Cymevio.Common.Framework.Services
{
    /// <summary>
    /// A property grid over an object. Opened for a project item (Init), it edits the item's data
    /// and OK writes the data back into the project as XML.
    /// </summary>
    public class PropertiesDialog : Form
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private IProjectService ips;
        private ProjectItem pitem;

        public PropertiesDialog()
        {
            Text = "Properties";
            Size = new Size(450, 550);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Text = "OK" };
            btnOK.Click += btnOK_Click;
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(propertyGrid);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public void Visualize(object obj)
        {
            propertyGrid.SelectedObject = obj;
        }

        public void Init(IMainService mainService, IProjectService ips, IFrameworkServiceProvider ifsp, ProjectItem pi)
        {
            this.ips = ips;
            pitem = pi;
            Text = pi.Name + " Properties";
            // Grid edits go straight into pi.Data, which is what OK later serializes.
            Visualize(pi.Data);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without Init, or when the item has no data, OK just closes with OK and saves
            // nothing.
            if (pitem != null && pitem.Data != null)
            {
                var ms = new MemoryStream();
                // The serializer is built for the runtime type of Data, so the XML carries that
                // class's members rather than those of object.
                new XmlSerializer(pitem.Data.GetType()).Serialize(ms, pitem.Data);
                // Rewound so SaveFile reads the XML from its first byte.
                ms.Position = 0;
                ips.SaveFile(pitem.ModuleName, pitem.Name, ms);
            }
            // Setting DialogResult closes the modal form; an exception from Serialize or SaveFile
            // happens before this, so the dialog stays open.
            DialogResult = DialogResult.OK;
        }
    }
}
