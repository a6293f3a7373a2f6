/*
 * Static helpers for template files: naming a copy, reducing a path to its bare name, and copying
 * or renaming a template along with its preview image, whose path is the template path plus
 * "_Preview.png". The copy and rename helpers build the target in the source folder from the new
 * name and the source extension, ask before reusing an existing file, and on an exception show a
 * message box and return false with an empty output path.
 */
using System;
using Cymevio.App.Shell.Properties;
using System.Windows.Forms;
using System.IO;

namespace Cymevio.App.Shell.Logic
{
    public class TemplateManager
    {
        /// <summary>
        /// "C:\T\Report.xml" gives "Copy of Report".
        /// </summary>
        public static string GetNewTemplateName(string templateFullPath)
        {
            string name = Path.GetFileName(templateFullPath);
            name = Path.GetFileNameWithoutExtension(name);
            return String.Format("Copy of {0}", name);
        }

        public static string GetOnlyFileName(string templateFullPath)
        {
            return Path.GetFileNameWithoutExtension(Path.GetFileName(templateFullPath));
        }

        /// <summary>
        /// The output path is set before the preview is copied, and a failed preview copy is
        /// ignored, so the method returns true whenever the user has not declined an existing
        /// target.
        /// </summary>
        public static bool CopyTemplate(string fileName, MemoryStream templateFullPath, string newTempName, out string NewTemplateFullPath)
        {
            string extension   = Path.GetExtension(fileName);
            NewTemplateFullPath = "";
            try
            {
                string thumbnailPath = fileName + "_Preview.png";
                string tempName      = Path.GetFileName(fileName);
                // The folder is what remains after the first occurrence of the file name is
                // removed: "C:\T\Report.xml" with new name "Draft" gives "C:\T\Draft.xml" and
                // preview "C:\T\Draft.xml_Preview.png".
                int place            = fileName.IndexOf(tempName, StringComparison.Ordinal);
                string result        = fileName.Remove(place, tempName.Length);
                string tempFile           = newTempName + extension;
                string fullFilePath  = Path.Combine(result, tempFile);
                string newfileName   = fullFilePath + "_Preview.png";

                if (File.Exists(fullFilePath) && MessageBox.Show(string.Format(Resources.FileExists, tempFile), "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) return false;

                NewTemplateFullPath = fullFilePath;

                try
                {
                    File.Copy(thumbnailPath, newfileName);
                }
                catch
                {
                    //ignore
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                NewTemplateFullPath = "";
            }
            return false;
        }

        public static bool RenameTemplate(string fileName, string newTempName, out string NewTemplatePath)
        {
            string extension   = Path.GetExtension(fileName);
            NewTemplatePath = "";
            try
            {
                string thumbnailPath = fileName + "_Preview.png";
                string tempName      = Path.GetFileName(fileName);
                int place            = fileName.IndexOf(tempName, StringComparison.Ordinal);
                string result        = fileName.Remove(place, tempName.Length);
                string tempFile      = newTempName + extension;
                string fullFilePath  = Path.Combine(result, tempFile);
                string newfileName   = fullFilePath + "_Preview.png";


                // Renaming to the same path returns false and leaves every file untouched.
                if (fileName.Equals(fullFilePath, StringComparison.Ordinal)) return false;

                if (File.Exists(fullFilePath) && MessageBox.Show(string.Format(Resources.FileExists, tempFile), "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) return false;

                // The new file is written before the old file and its preview are deleted, so an
                // exception in between leaves the original in place. A Yes answer to the prompt
                // lets the copy overwrite the existing target.
                File.Copy(fileName, fullFilePath, true);
                if (File.Exists(thumbnailPath)) File.Copy(thumbnailPath, newfileName, true);

                File.Delete(fileName);
                File.Delete(thumbnailPath);
                NewTemplatePath = fullFilePath;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                NewTemplatePath = "";
            }
            return false;
        }
    
}
}
