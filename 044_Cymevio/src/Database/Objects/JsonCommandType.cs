/*
 * Numbers JSON command kinds from 1 to 11; no member is 0, so default(JsonCommandType) matches
 * none.
 */
namespace Cymevio.Database.Objects
{
    public enum JsonCommandType
    : int
    {
        SELECT = 1,
        INSERT = 2,
        UPDATE = 3,
        DELETE = 4,
        COMMAND = 5,
        ERROR = 6,
        EVAL = 7,
        NONE=8,
        AGGREGATE =9,
        SAVE=10,
        DISTINCT=11,
    }
}
