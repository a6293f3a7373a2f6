/*
 * Serializable record of a recently opened project, holding a name and a full path; both are empty
 * strings until set.
 */
using System;
using Cymevio.Common.Environment.Resources;


namespace Cymevio.File.Data.Settings
{
    [Serializable]
    public class RecentProject
    {
        private string name = string.Empty;
        private string fullPath = string.Empty;

        public RecentProject()
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }
    }
}
