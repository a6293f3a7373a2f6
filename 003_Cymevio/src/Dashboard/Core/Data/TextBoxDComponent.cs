/*
 * TextBoxComponent subclass that sets CanTransform again, though the base constructor has already
 * set it.
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;

    [Serializable]
    public class TextBoxDComponent : TextBoxComponent
    {
        public TextBoxDComponent()
        {
            this.CanTransform = true;
        }
    }
}
