/*
 * Marks an executer as targeting a database function by setting DbObjectType in its constructor;
 * name and parameters come from the base class.
 */
using System.Xml.Serialization;
using System.Data.Common;
using System.Data.SqlClient;
using System.ComponentModel.Design;
using Oracle.ManagedDataAccess.Client;

namespace Cymevio.Database.Objects.Procedure
{
    public class FunctionExecuter : BaseDbObjectExecuter
    {
        
        public FunctionExecuter()
            : base()
        {
            DbObjectType = DbObjectType.Function;
        }
    }
}
