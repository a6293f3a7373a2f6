using System;

namespace Cymevio.Database.Logic.Backup
{
    /// <summary>
    /// Used to declare item to restore on the client when they have
    /// checked it or is a system requirement
    /// </summary>
    [Serializable]
    public class DataItem
    {
        #region Class Data
        /// <summary>
        /// file path
        /// </summary>
        private string _FileName = string.Empty; 
        /// <summary>
        /// Starts empty rather than null, so the parameterless constructor leaves Name usable.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Both default to 1, so an item built by either constructor keeps restore order 1 and
        /// ranking 1 until set.
        /// </summary>
        private int _Priority = 1;
        private int _Ranking = 1;

        #endregion

        #region Class Constructor
        /// <summary>
        /// Standard Serializeable constructor
        /// </summary>
        public DataItem() { }
        // The item's object name and its file in the zip folder.
        public DataItem(string name, string fileName, string folder) { Name = name; FilePath = folder + "/" + fileName; }
        /// <summary>
        /// Constructor that accepts primary property values
        /// </summary>
        public DataItem(string name, string folder)
        {
            Name = name;
            // The path is joined with a forward slash and no checks, so a folder "C:/Data" and
            // name "Sales" give "C:/Data/Sales"; a folder ending in a separator yields a doubled
            // one.
            FilePath = folder + "/" + name;
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Database name
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// DataBase file path
        /// </summary>
        public string FilePath { get { return _FileName; } set { _FileName = value; } }
        /// <summary>
        /// restore order
        /// </summary>
        public int Priority { get { return _Priority; } set { _Priority = value; } }
        /// <summary>
        /// item ranking
        /// </summary>
        public int Ranking { get { return _Ranking; } set { _Ranking = value; } }
        #endregion
    }
}
