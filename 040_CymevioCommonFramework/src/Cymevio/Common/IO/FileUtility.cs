using System;
using System.IO;
using System.Windows.Forms;

namespace Cymevio.Common.IO
{
    /// <summary>
    /// File name helpers for titles, exports and temporary files.
    /// </summary>
    public static class FileUtility
    {
        /// <summary>
        /// The file name of a path ("C:\q\a.sql" gives "a.sql"); empty for an empty path.
        /// </summary>
        public static string GetShortFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return string.Empty;
            try
            {
                return Path.GetFileName(filePath);
            }
            catch (ArgumentException)
            {
                return filePath;
            }
        }

        /// <summary>
        /// Drops the characters a file name may not hold.
        /// </summary>
        public static string RemoveInvalidChars(string text)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                text = text.Replace(c.ToString(), string.Empty);
            return text;
        }

        public static string GetDesktopFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        /// <summary>
        /// A file on the desktop named after the object, e.g. "Sales.xsd".
        /// </summary>
        public static string GetDesktopFileName(string name, string ext)
        {
            return Path.Combine(GetDesktopFolder(), RemoveInvalidChars(name) + ext);
        }

        public static string GetFilePath(string folderPath, string fileName)
        {
            return Path.Combine(folderPath, RemoveInvalidChars(fileName));
        }

        /// <summary>
        /// "db_name.ext" in the last used folder, or on the desktop when none was used yet.
        /// </summary>
        public static string GetFilePath(string lastUsedPath, string dbName, string name, string ext)
        {
            string folder = string.IsNullOrEmpty(lastUsedPath) ? GetDesktopFolder() : lastUsedPath;
            return Path.Combine(folder, RemoveInvalidChars(dbName + "_" + name) + ext);
        }

        /// <summary>
        /// "name_yyyyMMdd_HHmmss.ext", so repeated exports do not overwrite each other.
        /// </summary>
        public static string CombineFileNameWithDateTime(string name, string fileExt)
        {
            return name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + fileExt;
        }

        public static string GetTempFileName(string name, string ext)
        {
            return Path.Combine(Path.GetTempPath(), CombineFileNameWithDateTime(name, ext));
        }

        /// <summary>
        /// The path itself when free, else "name (2).ext", "name (3).ext", ...
        /// </summary>
        public static string GetUniqueFileName(string path)
        {
            string folder = Path.GetDirectoryName(path) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            string result = path;
            for (int i = 2; System.IO.File.Exists(result); i++)
                result = Path.Combine(folder, name + " (" + i + ")" + ext);
            return result;
        }

        /// <summary>
        /// Creates an empty file under a free name in the folder, trying at most maxTries names.
        /// </summary>
        public static string CreateFileWithUniqueName(string folderPath, string fileName, int maxTries)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            for (int i = 0; i < maxTries; i++)
            {
                string path = Path.Combine(folderPath, i == 0 ? fileName : name + " (" + (i + 1) + ")" + ext);
                try
                {
                    using (new FileStream(path, FileMode.CreateNew))
                    {
                    }
                    return path;
                }
                catch (IOException)
                {
                    if (!System.IO.File.Exists(path))
                        throw;
                }
            }
            throw new IOException("Could not create a file named like '" + fileName + "' in " + folderPath);
        }

        public static void SaveFile(string path, string text)
        {
            System.IO.File.WriteAllText(path, text);
        }

        /// <summary>
        /// Asks for a file and writes the text to it; nothing happens when cancelled.
        /// </summary>
        public static void SaveFile(string text)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                    SaveFile(dlg.FileName, text);
            }
        }
    }
}
