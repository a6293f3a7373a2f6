using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Common.Serialization;

namespace Cymevio.Database.Shared.Win.Util
{
    public class SerilizationHelper
    {
        public static string SaveData<T>(object obj, IMessageService ims, string filter, string ext)
        {
            try
            {

                string fName = GuiUtil.SaveFile(ext, filter);
                if (fName.Length == 0)
                {

                    // An empty name means the user cancelled the dialog; nothing is written.
                    return "";
                }

                // Serializes obj as type T, so obj must be assignable to T; a mismatch throws and
                // is reported through the error dialog, returning "" rather than a path.
                Cymevio.Common.Serialization.SerializationUtility.SerializeXml<T>(obj, fName);


                return fName;
            }
            catch (System.Exception ex)
            {

                ims.ShowErrorDialog(ex);
            }

            return "";
        }

        public static T OpenData<T>(IMessageService ims, string filter)
        {
            string path = "";
            return OpenData<T>(ims, filter, out path);
        }
        
        public static T OpenData<T>(IMessageService ims, string filter, out string filePath)
        {
            T objRes = default(T);
            filePath = "";
            try
            {
                string[] fNames = GuiUtil.OpenFile(null, filter, false);
                if (fNames.Length == 0)
                {

                    // Cancel returns default(T) and an empty filePath.
                    return objRes;
                }

                filePath = fNames[0];
                // filePath is set before deserializing, so if loading fails the caller still gets
                // the chosen path along with default(T).
                objRes = Cymevio.Common.Serialization.SerializationUtility.DeserializeXml<T>(fNames[0]);
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            return objRes;
        }
    }
}
