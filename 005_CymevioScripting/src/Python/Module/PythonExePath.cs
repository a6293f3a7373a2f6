/*
 * Finds an installed Python executable through the Windows registry. It scans three PythonCore
 * roots, collects each version whose InstallPath holds a non-empty ExecutablePath, and returns the
 * path of the highest version within the optional bounds. If nothing matches, it returns an empty
 * string.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Cymevio.Scripting.Python.Module
{
  public class PythonExePath
  {
    public static string GetPythonPath(string requiredVersion = "", string maxVersion = "")
    {
      // for either a 64 or 32 bit installation
      string[] hives = new string[] { @"HKLM\SOFTWARE\Python\PythonCore\", @"HKCU\SOFTWARE\Python\PythonCore\", @"HKLM\SOFTWARE\Wow6432Node\Python\PythonCore\" };
      Dictionary<string, string> pathList = new Dictionary<string, string>();
      foreach (string regPath in hives)
      {
        // For "HKLM\SOFTWARE\..." the prefix is "HKLM", and the suffix starts just after the
        // backslash at index 4.
        string prefix = regPath.Substring(0, 4);
        string suffix = regPath.Substring(5);

        RegistryKey registryKey = prefix == "HKLM" ? Registry.LocalMachine : Registry.CurrentUser;
        RegistryKey pythonCoreKey = registryKey.OpenSubKey(suffix);
        
        if (pythonCoreKey == null)
          continue;

        foreach (string subKeyName in pythonCoreKey.GetSubKeyNames())
        {
          RegistryKey subKey = pythonCoreKey.OpenSubKey(subKeyName);
          if (subKey != null)
          {
            try
            {
              // A missing InstallPath key or ExecutablePath value throws here and is caught. Add
              // also throws for a version already found in an earlier root, so the first root's
              // entry is kept.
              string val = subKey.OpenSubKey(@"InstallPath").GetValue("ExecutablePath").ToString();
              if (val != null && val != "")
              {
                pathList.Add(subKeyName.ToString(), val);
              }
            }
            catch
            { }
          }
        }
      }
      if (pathList.Count > 0)
      {
        // Empty bounds default to 0.0.1 and 999.999.999; a non-empty bound needs at least two
        // parts, or new Version throws.
        Version minVersion = new Version(requiredVersion == "" ? "0.0.1" : requiredVersion);
        Version mxVersion = new Version(maxVersion == "" ? "999.999.999" : maxVersion);
        string exepath = "";
        foreach (var pythonKey in pathList)
        {
          int keySuffixindex = pythonKey.Key.IndexOf("-");
          // A suffix such as "-32" in "3.7-32" is dropped, giving 3.7. A name that is not a valid
          // version is skipped.
          Version keyVersion;
          if (!Version.TryParse(keySuffixindex > 0 ? pythonKey.Key.Substring(0, keySuffixindex) : pythonKey.Key, out keyVersion))
            continue;
          int minComp = minVersion.CompareTo(keyVersion);
          int maxComp = mxVersion.CompareTo(keyVersion);
          if (minComp <= 0 && maxComp >= 0)
          {
            // Raising the lower bound to each accepted version keeps the highest one in range. For
            // example, with 3.7-32, 3.9 and 3.11 and a maximum of 3.10, the result is the path for
            // 3.9.
            minVersion = keyVersion;
            string key = pythonKey.Key;
            exepath = pythonKey.Value;
          }
        }
        return exepath;
      }
      return "";
    }
  }
}
