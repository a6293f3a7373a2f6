namespace Cymevio.Common.Framework
{
    /// <summary>
    /// File encryption with a password, as the BaseEncryption helpers provide it.
    /// </summary>
    public interface EncryptionService
    {
        void EncryptFile(string inputFilePath, string outputFilePath, string Password);
        void DecryptFile(string inputFilePath, string outputFilePath, string Password);
    }
}
