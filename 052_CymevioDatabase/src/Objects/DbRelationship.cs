/*
 * Represents a relationship node that uses the relationship image and reports child items. It has
 * no create or execute text; both statements throw NotImplementedException.
 */
using Cymevio.Database.Data;
using System;
using System.Drawing;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class DbRelationship : DbObject
    {
        public static Image DefaultImage16 = Cymevio.Database.Provider.ImageLib.Relationships16;
        public static Image DefaultImage24 = Cymevio.Database.Provider.ImageLib.Relationships24;

        public DbRelationship()
        {
            Init();
        }

        public DbRelationship(string dbName)
        {
            Name = dbName;
            Init();
        }

        #region initializer
        /// <summary>
        /// This private Init hides the base class's virtual Init() and leaves DbObjectType at None.
        /// </summary>
        void Init()
        {
            Image = Cymevio.Database.Provider.ImageLib.Relationships16;
            HasChildItems = true;            
        }
        #endregion initializer


        public override string GetCreateStatement(bool refresh = false)
        {
            throw new NotImplementedException();
        }

        public override string GetExecuteStatement()
        {
            throw new NotImplementedException();
        }
    }
}
