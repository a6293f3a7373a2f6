/*
 * Extends the shared user data with one flag, UsePassword, which starts true for every new
 * instance.
 */
namespace Cymevio.Database.Data.User
{
    public class FireBirdUserData : UserData
    {
        private bool usePassword = true;

        public FireBirdUserData()
        {
        }

        public bool UsePassword
        {
            get
            {
                return usePassword;
            }
            set
            {
                usePassword = value;
            }
        }
    }
}
