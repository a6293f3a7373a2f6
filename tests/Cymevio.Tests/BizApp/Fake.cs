using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Cymevio.Tests.BizApp
{
    /// <summary>
    /// A shell service (interface T) whose calls all go to one handler (method name, arguments): for a module that
    /// asks the main service for its data.
    /// </summary>
    public class Fake<T> : RealProxy where T : class
    {
        private readonly Func<string, object[], object> handler;

        private Fake(Func<string, object[], object> handler) : base(typeof(T)) { this.handler = handler; }

        public static T Of(Func<string, object[], object> handler) => (T)new Fake<T>(handler).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            return new ReturnMessage(handler(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
        }
    }
}
