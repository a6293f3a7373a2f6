namespace Cymevio.Database.Objects.Procedure
{
    /// <summary>
    /// A saved stored-procedure call (.spexec): the procedure name and its parameter values.
    /// </summary>
    public class SProcedureExecuter : BaseDbObjectExecuter
    {
        public SProcedureExecuter()
            : base()
        {
            DbObjectType = DbObjectType.Procedure;
        }
    }
}
