// Stand-in for the O2 Platform kernel: the log and reflection services 053 O2.Kernel.DI holds, and O2Thread.mtaThread.
using System;
using System.Threading;

namespace O2.Interfaces.O2Core
{
    public interface IO2Log
    {
    }

    public interface IReflection
    {
    }
}

namespace O2.Kernel.InterfacesBaseImpl
{
    public class KO2Log : O2.Interfaces.O2Core.IO2Log
    {
    }

    public class KReflection : O2.Interfaces.O2Core.IReflection
    {
    }
}

namespace O2.DotNetWrappers.DotNet
{
    public static class O2Thread
    {
        // Runs the code on a new background thread in the multi-threaded apartment.
        public static Thread mtaThread(Action code)
        {
            var thread = new Thread(() => code()) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.MTA);
            thread.Start();
            return thread;
        }
    }
}
