/*
 * Maps the several DbObjectType members that name one kind of object to one member, so kinds can
 * be compared without listing every alias.
 */
namespace Cymevio.Database.Objects
{
    /// <summary>
    /// Several DbObjectType members name the same kind of object (Tables, TABLE, Table): the
    /// object tree keeps each kind under one member.
    /// </summary>
    public static class DbObjectTypes
    {
        /// <summary>
        /// Folds plural folder members (Tables, Views, Schemas), upper-case ones (TABLE,
        /// COLLECTION) and prefixed ones (DbUser, DbConstraint, TableIndex) into the singular
        /// member. For example, Canonical(TABLE) and Canonical(Tables) both return Table, and
        /// DocumentCollection becomes Collection.
        /// </summary>
        public static DbObjectType Canonical(DbObjectType type)
        {
            switch (type)
            {
                case DbObjectType.Databases: return DbObjectType.Database;
                case DbObjectType.TABLE:
                case DbObjectType.Tables: return DbObjectType.Table;
                case DbObjectType.Views: return DbObjectType.View;
                case DbObjectType.StoredProcedure:
                case DbObjectType.Procedures: return DbObjectType.Procedure;
                case DbObjectType.Functions: return DbObjectType.Function;
                case DbObjectType.DbUser:
                case DbObjectType.Users: return DbObjectType.User;
                case DbObjectType.InformationSchema: return DbObjectType.InfoSchema;
                case DbObjectType.COLLECTION:
                case DbObjectType.Collections:
                case DbObjectType.DocumentCollection: return DbObjectType.Collection;
                case DbObjectType.Tablespaces: return DbObjectType.Tablespace;
                case DbObjectType.TableIndex: return DbObjectType.Index;
                case DbObjectType.Sequences: return DbObjectType.Sequence;
                case DbObjectType.Schemas: return DbObjectType.Schema;
                case DbObjectType.Domains: return DbObjectType.Domain;
                case DbObjectType.DbConstraint: return DbObjectType.Constraint;
                case DbObjectType.DbDiagram: return DbObjectType.Diagram;
                // Undefined and Unknown both become None, so an unrecognised kind compares equal
                // to no kind.
                case DbObjectType.Undefined:
                case DbObjectType.Unknown: return DbObjectType.None;
                // A member not listed, such as Column or Table itself, comes back unchanged.
                // Calling Canonical on its own result therefore gives that result again.
                default: return type;
            }
        }
    }
}
