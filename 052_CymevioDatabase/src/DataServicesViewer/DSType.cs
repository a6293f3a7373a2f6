/*
 * Kinds of data-service nodes, running from None at zero through End at ten.
 */
namespace DataServicesViewer{
    public enum DSType
    {
        None = 0,
        EntitySet = 1,
        Entity = 2,
        Operation = 3,
        Key = 4,
        Property = 5,
        NavigationProperty = 6,
        Expression = 7,
        EntityContainer = 8,
        Function = 9,
        End = 10,
    }
}
