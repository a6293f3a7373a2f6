/*
 * Text box component that enables transforms and keeps its text components in Items, which is
 * created empty so it is not null after construction.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class TextBoxComponent : BaseDComponent, IComponentBorder
    {
        #region Properties

        [Browsable(false)]
        public TextItemCollection Items { get; set; } = new TextItemCollection();
        private double ItemHeight { get; set; } = -1;

        #endregion

        #region Constructor


        public TextBoxComponent()
        {
            this.CanTransform = true;
        }

        #endregion
    }

}
