using System;

namespace Cymevio.Common.SystemX
{
    /// <summary>
    /// Names the operating system for support messages.
    /// </summary>
    public static class OSChecker
    {
        public static string GetOSVersionName()
        {
            return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)");
        }
    }
}
