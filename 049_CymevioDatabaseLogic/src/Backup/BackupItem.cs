/*
 * Holds the description of one database object for backup: its name, object type, file path,
 * priority, ranking, definition text and drop command. It is a plain serializable data holder. The
 * only logic is the three-argument constructor, which builds the file path. Strings start empty,
 * the type starts Undefined, and both ordering numbers start at 1.
 */
using System;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Backup
{
    [Serializable]
    public class BackupItem
    {
        private string _name = string.Empty;
        private string _FileName = string.Empty;
        private DbObjectType _ObjectType = DbObjectType.Undefined;
        /// <summary>
        /// Priority and Ranking accept any int through their setters, with no range check.
        /// </summary>
        private int _Priority = 1;
        private int _Ranking = 1;
        private string _Definition = string.Empty;
        private string _DropCommand = string.Empty;

        public BackupItem()
        {
        }

        /// <summary>
        /// Constructor for path on harddrive using foldername comming from a project for instance.
        /// </summary>
        public BackupItem(string name, string folder, DbObjectType dboTye)
        {
            this.Name = name;
            this.DbObjectType = dboTye;
            // The type segment is the enum's name text, and no extension is added. For example,
            // folder "proj" and name "Orders" give "proj/<type name>/Orders". A null folder gives
            // a path starting with "/".
            this.FilePath = folder + "/" + dboTye + "/" + name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// This Filepath is the path to the file on the filesystem.
        /// </summary>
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

        public string DropCommand
        {
            get { return _DropCommand; }
            set { _DropCommand = value; }
        }
    }
}
