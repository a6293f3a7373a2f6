/*
 * Tracks the files that an import or export run created and removes them afterwards. Every listed
 * path is deleted with failures ignored, and then the folder of the first path is removed too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Provider;
using Cymevio.Common.IO;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Enterprise
{
    public class BaseExportManager : BaseIEManager
    {
        public List<string> fileList = new List<string>();

        public void DeleteFiles()
        {
            foreach (string file in fileList)
            {
                try
                {
                    System.IO.File.Delete(file);
                }
                catch (Exception)
                {}
            }

            try
            {
                if (fileList.Count > 0)
                {
                    string fileDir = System.IO.Path.GetDirectoryName(fileList[0]);
                    // Directory.Delete without the recursive flag throws unless the folder is
                    // empty; the catch stops that from ending the cleanup.
                    if (System.IO.Directory.Exists(fileDir))
                        System.IO.Directory.Delete(fileDir);
                }
            }
            catch
            {}
        }
    }
}
