using System;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Tests.DbUi
{
    /// <summary>
    /// A framework with no services: under Mono no IMessageService can be made (one overload names a
    /// WPF Window), so the screens get none and an error they would show surfaces as an exception.
    /// </summary>
    public class UiServices : IFrameworkServiceProvider
    {
        public T GetService<T>() where T : class => null;
        public T GetSettings<T>() where T : class => Activator.CreateInstance<T>();
    }
}
