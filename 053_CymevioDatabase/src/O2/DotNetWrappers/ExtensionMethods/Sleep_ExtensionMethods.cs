/*
 * The overloads that take a callback build a delegate and hand it to O2Thread.mtaThread. That
 * delegate calls the three-argument sleep and then invokes the callback.
 */
using System.Windows.Forms;
using O2.DotNetWrappers.DotNet;

namespace O2.DotNetWrappers.ExtensionMethods
{
    public static class Sleep_ExtensionMethods
    {
    	
    	public static void sleep(this object _object, int miliseconds)
    	{
    	}
    	
    	
    	public static void sleep(this object _object, int miliseconds, bool verbose)
    	{
    	}
    	
		public static void sleep(this object _object, int miliSeconds, MethodInvoker toInvokeAfterSleep)
		{
			// Forwards with verbose set to false.
			sleep(_object, miliSeconds , false , toInvokeAfterSleep);
		}
		public static void sleep(this object _object, int miliSeconds, bool verbose, MethodInvoker toInvokeAfterSleep)
		{
			O2Thread.mtaThread(()=> 
								{
								    sleep(_object,miliSeconds, verbose);
								    // The callback runs inside the same delegate, after sleep
								    // returns.
								    toInvokeAfterSleep();
								});			
		}
    }
}
