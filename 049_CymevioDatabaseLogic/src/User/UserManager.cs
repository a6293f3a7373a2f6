/*
 * The abstract contract for user managers. Each operation returns success as a bool, and OnExport
 * comes from BaseManager.
 */
using Cymevio.Database.Data.User;

namespace Cymevio.Database.Logic.User {

    public abstract class UserManager : BaseManager {
        public abstract bool AddUser( DbUser DbUser );
        public abstract bool EditUser( DbUser DbUser );
        public abstract bool DeleteUser( DbUser DbUser );
    }
}
