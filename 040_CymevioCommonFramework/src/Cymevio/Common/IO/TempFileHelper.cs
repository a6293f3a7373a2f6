using System;
using System.IO;

namespace Cymevio.Common.IO
{
    public static class TempFileHelper
    {
        /// <summary>
        /// A unique path in the temp folder. With onlyName the file is not created, so the caller
        /// may add an extension; otherwise an empty file is created there.
        /// </summary>
        public static string CreateTmpFile(bool onlyName)
        {
            if (!onlyName)
                return Path.GetTempFileName();
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        /// <summary>
        /// Deletes the file if it exists; with throwOnError false a failure is ignored.
        /// </summary>
        public static void DeleteTmpFile(string filePath, bool throwOnError)
        {
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
            }
        }
    }
}
