/*
 * WebDComponent subclass with an empty body and an empty constructor.
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;
    [Serializable]
    public class UrlDComponent : WebDComponent
    {
        public UrlDComponent()
        {
        }
    }
}
