/*
 * Holds process-wide services: the static constructor fills log and reflection with kernel
 * defaults, setters allow replacement, and O2KernelProcessName starts null.
 */
using System;
using O2.Kernel.InterfacesBaseImpl;

namespace O2.Kernel
{
    internal static class DI
    {
        static DI()
        {
            log = new KO2Log();
            reflection = new KReflection();
        }

        public static O2.Interfaces.O2Core.IO2Log log { get; set; }
        public static O2.Interfaces.O2Core.IReflection reflection { get; set; }
        public static String O2KernelProcessName { get; set; }
    }

}
