/*
 * Exposes only a read-only project definition; callers through this interface cannot replace it.
 */
using Ionic.Zip;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;

namespace Cymevio.Business.Framework.Project
{
    public interface IProjectFileSystem
    {
        NProjectDefinition Project { get; }

    }
}
