using System;
using System.Xml.Serialization;
using Cymevio.Common.Util;
using Cymevio.Common.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A Parameter enivroment Variable in the DataBase The varaiable usualy have a Pair of Name and Value
    /// </summary>
    [Serializable]
    public class JalvaRiaParameter : DbObject
    {
        System.Data.Common.DbParameter _OriginalDbParameter;


        public System.Data.Common.DbParameter OriginalDbParameter
        {
            get { return _OriginalDbParameter; }
            set { _OriginalDbParameter = value; }
        }



        /// <summary>
        /// The refresh flag has no effect here. The statement is whatever Definition holds, and
        /// OriginalDbParameter is not consulted.
        /// </summary>
        public override string GetCreateStatement(bool refresh = false)
        {
            return this.Definition;
        }
    }
}
