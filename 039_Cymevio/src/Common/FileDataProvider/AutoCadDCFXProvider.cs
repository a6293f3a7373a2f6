using Cymevio.Database.Provider;

namespace Cymevio.Common.FileDataProvider
{
    /// <summary>
    /// AutoCAD data extraction files (.dcfx). Reading them needs AutoCAD's own libraries, which
    /// are not part of this build: the file is opened (DataFile) but connecting fails.
    /// </summary>
    public class AutoCadDCFXProvider : UnavailableProvider
    {
        public AutoCadDCFXProvider()
        {
            ProviderType = ProviderType.AutoCADDCFX;
            IsFileBaseDatabase = true;
        }

        public string DataFile { get; private set; } = string.Empty;

        public void OpenFile(string fileFullPath)
        {
            DataFile = fileFullPath;
        }

        public void CloseFile(string fileFullPath)
        {
            if (DataFile == fileFullPath)
                DataFile = string.Empty;
        }
    }
}
