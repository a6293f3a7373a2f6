/*
 * Saves an object to an XML file and loads one back, using file dialogs to pick the path and an
 * IMessageService to show any exception instead of throwing it.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Serialization;
using Cymevio.Common.Gui;

namespace Cymevio.Database.Shared.Win.Util
{
    public class SerializationHelper
    {
        public static string SaveData<T>(object obj, IMessageService ims, string filePath, string filter, string ext)
        {
            try
            {
                // An empty path asks the user for one; an empty answer means nothing is saved and
                // "" is returned.
                if (filePath == string.Empty)
                {
                    filePath = GuiUtil.SaveFile(ext, filter);
                }
                if (filePath.Length == 0)
                    return "";

                // An object of the wrong type fails the cast here and, like a write failure, is
                // shown as an error dialog, with "" returned.
                SerializationUtility.SerializeXml<T>((T)obj, filePath);
                return filePath;
            }
            catch (Exception x)
            {
                ims.ShowErrorDialog(x);
            }
            return "";
        }

        /// <summary>
        /// Same as the overload below, with the chosen path discarded.
        /// </summary>
        public static T OpenData<T>(IMessageService ims, string filter)
        {
            string filePath = "";
            return OpenData<T>(ims, filter, out filePath);
        }

        public static T OpenData<T>(IMessageService ims, string filter, out string filePath)
        {
            T obj = default(T); 

            filePath = "";

            try
            {
                string[] files = GuiUtil.OpenFile(null, filter, false);

                // No chosen file returns default(T); so does a failed read, after the error
                // dialog.
                if (files.Length == 0)
                {
                    return obj;
                }
                else
                {
                    filePath = files[0];
                    obj = SerializationUtility.DeserializeXml<T>(files[0]);
                }
            }
            catch (Exception x)
            {
                ims.ShowErrorDialog(x);
            }
            return obj;
        }
    }
}
