/*
 * Numbers SQL statement kinds, not in declaration order; NONE is 0, so an unset value reads as
 * NONE.
 */
namespace Cymevio.Database.Objects
{
    public enum SqlCommandType
    : int
    {
        SELECT = 1,
        NOSELECT = 2,
        PROCEDURE = 8,
        TRIGGER =9,
        FUNCTION = 10,
        PACKAGE = 11,
        UPDATE = 3,
        DELETE = 4,
        DROP=5,
        ALTER = 6,
        INSERT =7,
        NONE =0
    }
}
