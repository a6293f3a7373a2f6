/*
 * Base WinForms user control that holds the IMessageService, ims, which derived visualizers use to
 * report errors.
 */
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Visualzer;

namespace Cymevio.Database.Logic.Win.Controls
{
    public partial class BaseVisualizer : UserControl
    {
        /// <summary>
        /// Leaves ims null until a caller or subclass assigns it.
        /// </summary>
        public BaseVisualizer()
        {
            
        }

        public BaseVisualizer(IMessageService ims)
        {
            InitializeComponent();
            this.ims = ims;
        }

        public IMessageService ims;

    }
}
