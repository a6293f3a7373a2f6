/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Security.Cryptography;

namespace Cymevio.Business.Logic.Project
{
    public class EncryptionHelper
    {
        public EncryptionHelper()
        {
        }
    }
}
