namespace Cymevio.Database.Shared.Settings
{
    using Cymevio.Database.Provider;
    using System;
    
    /// <summary>
    /// This is the main setting for this tool, It will include other sub setting not listed in current file
    /// </summary>
    [Serializable]
    public class PackageExportSettings : BaseSettings
    {

    }
}
