/*
 * Serializable settings type derived from BaseSettings that adds no members of its own.
 */
using System;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Main.Data;


namespace Cymevio.File.Data.Settings
{
    [Serializable]
    public class ProjectConfig : BaseSettings
    {
        public ProjectConfig()
        {
        }
    }
}
