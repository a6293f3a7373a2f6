/*
 * Keeps the last used path as a serializable setting, starting as an empty string.
 */
using System;

namespace Cymevio.Common.Framework.Data
{
    [Serializable]
    public class BaseSettings
    {
        string lastUsedPath = string.Empty;
        public string LastUsedPath
        {
            get { return lastUsedPath; }
            set { lastUsedPath = value; }
        }
    }
}
