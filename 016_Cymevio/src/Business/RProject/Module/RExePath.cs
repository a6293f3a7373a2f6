/*
 * Finds Rscript.exe through the R-core registry key, preferring the machine hive and choosing the
 * R64 or R subkey by process bitness.
 */
using Microsoft.Win32;
using System.IO;

namespace Cymevio.Business.RProject.Module
{
    public class RExePath
    {
        public static string GetRExePath()
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\R-core") ??
                                      Registry.CurrentUser.OpenSubKey("SOFTWARE\\R-core");

            bool is64BitProcess = System.Environment.Is64BitProcess;

            if (registryKey != null)
            {
                RegistryKey rSubKey = registryKey.OpenSubKey(is64BitProcess ? "R64" : "R");
                if (rSubKey == null)
                {
                    return "";
                }

                // With InstallPath C:\R in a 32-bit process this gives C:\R\bin\i386\Rscript.exe.
                var parentPath = Path.Combine(Path.Combine(
                                      (string)rSubKey.GetValue("InstallPath"), "bin"),
                                  is64BitProcess ? "x64" : "i386");

                var rPath = Path.Combine(parentPath, "Rscript.exe");

                return rPath;
            }

            // With no R-core key in either hive the result is empty, with no fallback to
            // "Rscript".
            return "";
        }
    }
}
