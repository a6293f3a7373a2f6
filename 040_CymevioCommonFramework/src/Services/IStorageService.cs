using System;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Common.Framework.Services
{
    /// <summary>
    /// Keeps settings objects under their Id.
    /// </summary>
    public interface IStorageService
    {
        T GetData<T>(Guid id) where T : BaseStorageData;
        void StoreData<T>(T data) where T : BaseStorageData;
    }
}
