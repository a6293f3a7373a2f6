/*
 * Media component whose Source string starts empty rather than null.
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;
    [Serializable]
    public class MediaComponent : BaseDComponent, IComponentBorder
    {
        public MediaComponent()
        {
        }
        public string Source { get; set; } = "";
    }
}
