/*
 * Serializable DbObject whose two constructors both run Init, the second after storing the given
 * name as Name.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class LinqScript : DbObject
    {
        public LinqScript()
        {
            Init();
        }

        public LinqScript(string dbName)
        {
            this.Name = dbName;
            Init();
        }

        /// <summary>
        /// Sets Image to Db16 and HasChildItems to true; the static DefaultImage fields are not
        /// read here.
        /// </summary>
        void Init()
        {
            Image = Cymevio.Database.Provider.ImageLib.Db16;
            HasChildItems = true;
        }

        public static System.Drawing.Image DefaultImage16 = Cymevio.Database.Provider.ImageLib.Linq24;
        public static System.Drawing.Image DefaultImage24 = Cymevio.Database.Provider.ImageLib.Linq24;
    }
}
