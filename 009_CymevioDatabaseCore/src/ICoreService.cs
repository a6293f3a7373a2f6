/*
 * Internal contract for adding, deleting and editing by string, with each operation reporting
 * success as a bool.
 */
namespace Cymevio.Database.Core
{
    interface ICoreService
    {
        bool Add(string name);

        bool Delete(string name);

        bool Edit(string str);
    }
}
