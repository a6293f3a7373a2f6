using System;

namespace Cymevio.Common.Data
{
    /// <summary>
    /// Content of a text document (a script or query) with its name and file path; the data of
    /// the project items that editors open.
    /// </summary>
    [Serializable]
    public class FileInfoData : IFileInfo
    {
        public FileInfoData()
        {
        }

        public FileInfoData(string name, string fileData)
        {
            Name = name;
            FileData = fileData;
        }

        public string Name { get; set; } = string.Empty;
        public string FilePath { get; set; } = string.Empty;
        public string FileData { get; set; } = string.Empty;

        /// <summary>
        /// The text: what an editor shows of an item's data.
        /// </summary>
        public override string ToString() => FileData;
    }
}
