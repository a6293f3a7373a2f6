/*
 * Serializable DbObject that also implements IFileInfo by keeping a file path; both constructors
 * run Init, the second after setting Name.
 */
using System;
using Cymevio.Common.Data;
using System.Drawing;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class SqlScript : DbObject, IFileInfo
    {
        public SqlScript()
        {
            Init();
        }

        public SqlScript(string dbName)
        {
            this.Name = dbName;
            Init();
        }

        /// <summary>
        /// Gives every instance the Db16 image and HasChildItems true, separate from the static
        /// DefaultImage16 and DefaultImage24 fields.
        /// </summary>
        void Init()
        {
            Image = Cymevio.Database.Provider.ImageLib.Db16;
            HasChildItems = true;
        }

        /// <summary>
        /// Starts empty, so FilePath returns "" until it is set.
        /// </summary>
        string _FilePath = string.Empty;


        public static Image DefaultImage16 = Cymevio.Database.Provider.ImageLib.SqlScript16;
        public static Image DefaultImage24 = Cymevio.Database.Provider.ImageLib.SqlScript24;


        #region  IFileInfo implementation

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }

        }

      
        #endregion
    }

}
