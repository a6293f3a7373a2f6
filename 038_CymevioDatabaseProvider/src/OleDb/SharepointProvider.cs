/*
 * Defines an OleDbProvider subclass that adds nothing; its empty constructor only runs the base
 * one.
 */
namespace Cymevio.Database.Provider.OleDb
{
    public class SharepointProvider : OleDbProvider
    {
        public SharepointProvider()
        {
        }
    }
}
