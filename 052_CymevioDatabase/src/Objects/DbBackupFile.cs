/*
 * Holds what is known about one backed-up database object: its name, its type, the path of its
 * file, its definition and drop command, and two ordering numbers that both start at 1.
 */
using Cymevio.Database.Data;
using System;
using System.Drawing;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class DbBackupFile
    {
        public static Image DefaultImage16 = Cymevio.Database.Provider.ImageLib.DbBackup16;
        public static Image DefaultImage24 = Cymevio.Database.Provider.ImageLib.DbBackup24;

        private string _name = string.Empty;
        private string _FileName = string.Empty;
        private DbObjectType _ObjectType = DbObjectType.None;
        private int _Priority = 1;
        private int _Ranking = 1;

        private string _Definition = string.Empty;

        public DbBackupFile()
        {
        }

        public DbBackupFile(string name, string folder, DbObjectType dboTye)
        {
            Name = name;
            DbObjectType = dboTye;
            // Joins folder, enum name and object name with "/". For example, folder "bak",
            // DbObjectType.Table and name "Orders" give "bak/Table/Orders". No separator is
            // trimmed, so a folder ending in "/" gives a doubled slash.
            FilePath = folder + "/" + dboTye.ToString() + "/" + name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string FilePath
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public DbObjectType DbObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }

        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        public int Ranking
        {
            get { return _Ranking; }
            set { _Ranking = value; }
        }

        public string Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        /// <summary>
        /// Unlike the other string members, this one starts as null rather than empty.
        /// </summary>
        public string DropCommand { get; set; }
    }
}
