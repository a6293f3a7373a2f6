using System;

namespace Cymevio.Common.Framework
{
    /// <summary>
    /// A script engine as a service: started with its arguments, cancelled, and asked for the
    /// framework services it runs with.
    /// </summary>
    public interface IScriptService : IDisposable
    {
        void Init(object[] args);

        void Cancel();

        T GetService<T>() where T : class;
    }
}
