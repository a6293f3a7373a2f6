/*
 * Answers authentication prompts without asking anyone: every prompt method returns true, the
 * passphrase is null, messages are dropped and the password is whatever passwd holds.
 */
using Cymevio.Common;

namespace Cymevio.Database.Provider
{
    public class MyUserInfo
    {
        private string passwd;
        public string getPassword() => passwd;

        public bool promptYesNo(string str)
        {
            return true;
        }
        public string getPassphrase() => null;

        public bool promptPassphrase(string message)
        {
            return true;
        }
        public bool promptPassword(string message)
        {
            return true;
        }
        public void showMessage(string message)
        {
        }

    }
}
