/*
 * Serializable settings base holding one path string that starts empty, not null; the setter
 * stores any value unchanged, null included.
 */
namespace Cymevio.Database.Shared.Settings
{
    using Cymevio.Database.Provider;
    using System;

    /// <summary>
    /// Base settings
    /// </summary>
    [Serializable]
    public class BaseSettings
    {
        private string lastUsedPath = string.Empty;

        public string LastUsedPath
        {
            get { return lastUsedPath; }
            set { lastUsedPath = value; }
        }
    }
}
