/*
 * Declares DataContainerManager as an empty public class with no fields or methods.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Util;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;


namespace Cymevio.Business.Logic
{
    public class DataContainerManager
    {
    }
}
