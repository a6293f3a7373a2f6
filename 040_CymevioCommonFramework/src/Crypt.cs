using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Cymevio.Common.Framework
{
    /// <summary>
    /// This class provides all the encryption stuffs. It also support encryption of strings.
    /// </summary>
    public abstract class BaseEncryption
    {
        /// <summary>
        /// BaseEncryption holds the shared streaming loop; subclasses only derive a key and IV from
        /// the password and pick the algorithm.
        /// </summary>
        protected BaseEncryption()
        {
        }
        /// <summary>
        /// Implementations must derive the same key and IV from a password in EncryptFile and
        /// DecryptFile, or files cannot be read back.
        /// </summary>
        public abstract void EncryptFile(string inputFilePath, string outputFilePath, string Password);

        public abstract void DecryptFile(string inputFilePath, string outputFilePath, string Password);

        /// <summary>
        /// The input file must exist and is closed by the using block; the output file is created
        /// or truncated.
        /// </summary>
        public void PerformEncryption(ICryptoTransform encryptor, string inputFilePath, string outputFilePath) {
            using (FileStream reader = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
            {
                PerformEncryption(encryptor, (Stream)reader, outputFilePath);
           
                reader.Close();
            }
        }

        /// <summary>
        /// This function perform encryption.
        /// </summary>
        /// <param name="encryptor">This is the object that implements ICryptoTransform. For this reason
        /// we are going to use Rijndael class</param>
        public void PerformEncryption(ICryptoTransform encryptor, Stream reader, string outputFilePath)
        {

                // FileMode.Create truncates an existing output file before any encrypted bytes are
                // written.
                using (FileStream writer = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
                {
                    PerformEncryption(encryptor, reader, writer);
                }

            
        }
        /// <summary>
        /// This function perform encryption.
        /// </summary>
        /// <param name="encryptor">This is the object that implements ICryptoTransform. For this reason
        /// we are going to use Rijndael class</param>
        public void PerformEncryption(ICryptoTransform encryptor, Stream reader, Stream writer)
        {
            // The CryptoStream is not disposed, so the writer stays open and the caller keeps
            // ownership of it, as the returned MemoryStream in RijndaelHelper needs.
            CryptoStream cs = new CryptoStream(writer, encryptor, CryptoStreamMode.Write);

            // Read from the reader, encrypt and write to the write.
            byte[] data = new byte[1024];
            int sz = 0;
            long sum = 0;
            // The loop counts bytes read against reader.Length, so the reader must be seekable and
            // positioned at its start; the callers seek it first.
            while (sum < reader.Length)
            {
                // Read may return fewer than 1024 bytes, so only sz bytes are written and counted.
                sz = reader.Read(data, 0, 1024);
                cs.Write(data, 0, sz);
                // Flush does not force out a partial block; only FlushFinalBlock below does.
                cs.Flush();
                sum = sum + sz;
            }
            // FlushFinalBlock writes the last padded block; without it the output is short and
            // cannot be decrypted. A second call on the same stream throws.
            cs.FlushFinalBlock();
            cs.Flush();

        }

        /// <summary>
        /// This function is used to decrypt data
        /// into the output file.
        /// </summary>
        protected void PerformDecryption(ICryptoTransform decryptor, string inputFilePath, string outputFilePath)
        {
                //open the target reader to write to
                using (FileStream writer = new FileStream(outputFilePath, System.IO.FileMode.Create, FileAccess.Write))
                {
                    //open the target reader to read from
                    using (FileStream reader = new FileStream(inputFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        //perfrom the actual decryption
                        PerformDecryption(decryptor, reader, writer);
                
                        reader.Close();
                    }
                    writer.Close();
                }
        
        }

        /// <summary>
        /// Both streams must be seekable, because both are rewound before decrypting.
        /// </summary>
        protected void PerformDecryption(ICryptoTransform decryptor, Stream reader, Stream writer)
        {
                // put the read stream pointer at the beginning
                // because it will be read from the beginning
                // to the end.
                reader.Seek(0, SeekOrigin.Begin);
                // The output is written from its start, whatever position the caller left it at.
                writer.Seek(0, SeekOrigin.Begin);

                // As with encryption, the CryptoStream is left undisposed so the writer stays open
                // for the caller.
                CryptoStream cs = new CryptoStream(writer, decryptor, CryptoStreamMode.Write);

                // Read from the reader, decrypt and write to the write.
                byte[] data = new byte[1024];
                int sz = 0;
                long sum = 0;

                while (sum < reader.Length)
                {
                    sz = reader.Read(data, 0, 1024);
                    cs.Write(data, 0, sz);
                    cs.Flush();
                    sum = sum + sz;
                }
                // Padding is checked and removed here, so a wrong password or damaged input
                // usually shows up here as a CryptographicException.
                cs.FlushFinalBlock();
                cs.Flush();
            
        }
    }

    /// <summary>
    /// Encrypt and decrypt using RC2 algorithm
    /// </summary>
    public class Rc2Helper : BaseEncryption
    {
        /// <summary>
        /// A single shared instance is returned by Create after its first call.
        /// </summary>
        private static Rc2Helper mInstance;
        /// <summary>
        /// The same RC2 object serves both directions with its default sizes, so the key and IV
        /// lengths match on encrypt and decrypt.
        /// </summary>
        private RC2 mRc2 = RC2.Create();

        private Rc2Helper()
        {

        }
        /// <summary>
        /// Create an instance of the class
        /// </summary>
        public static Rc2Helper Create()
        {
            if (mInstance == null)
            {
                mInstance = new Rc2Helper();
            }

            return mInstance;

        }

        /// <summary>
        /// The salt is fixed in code and repeated in DecryptFile; changing it in one place makes
        /// existing files unreadable.
        /// </summary>
        public override void EncryptFile(string inputFilePath, string outputFilePath, string Password)
        {
            //create an array of bytes to encrypt password
            byte[] saltBytes = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //use derive bytes to generage random key
            PasswordDeriveBytes pwdBytes = new PasswordDeriveBytes(
                Password, saltBytes);

            //Get key
            byte[] key = pwdBytes.GetBytes(mRc2.KeySize / 8);
            //get IV
            byte[] IV = pwdBytes.GetBytes(mRc2.BlockSize / 8);

            //create encryptor
            ICryptoTransform encryptor = mRc2.CreateEncryptor(key, IV);

            //perform encryption
            this.PerformEncryption(encryptor, inputFilePath, outputFilePath);
        }

        /// <summary>
        /// This mirrors EncryptFile; the salt, the call order and the sizes must stay identical in
        /// both.
        /// </summary>
        public override void DecryptFile(string inputFilePath, string outputFilePath, string Password)
        {
            //create an array of bytes to encrypt password
            byte[] saltBytes = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //use derive bytes to generage random key
            PasswordDeriveBytes pwdBytes = new PasswordDeriveBytes(
                Password, saltBytes);

            //Get key
            byte[] key = pwdBytes.GetBytes(mRc2.KeySize / 8);
            //get IV
            byte[] IV = pwdBytes.GetBytes(mRc2.BlockSize / 8);

            //create decryptor
            ICryptoTransform decryptor = mRc2.CreateDecryptor(key, IV);

            //perform decryption
            this.PerformDecryption(decryptor, inputFilePath, outputFilePath);
        }
    }
    /// <summary>
    /// Encrypt and decrypt using standard Rijndael algorithm and xml serialization
    /// </summary>
    public class RijndaelHelper : BaseEncryption, EncryptionService
    {
        /// <summary>
        /// A single shared instance is returned by Create after its first call.
        /// </summary>
        private static RijndaelHelper mInstance;

        /// <summary>
        /// Contructor for the class
        /// </summary>
        private RijndaelHelper()
        {

        }
        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        public static RijndaelHelper Create()
        {
            if (mInstance == null)
            {
                mInstance = new RijndaelHelper();
            }

            return mInstance;

        }
        /// <summary>
        /// Serialize and encrypt an object graph and write it to the output file.
        /// </summary>
        public void SerializeAndEncryptFile(object obj, string outputFilePath, string Password)
        {
                //open the target reader to write to

                using (FileStream fs = new FileStream(outputFilePath, System.IO.FileMode.Create, FileAccess.Write))
                {
                    //perform the actual encryption
                    SerializeAndEncryptFile(obj, fs, Password);
                }
            
        }
        /// <summary>
        /// This method will serialize and encrypt an object and return stream
        /// </summary>
        public MemoryStream SerializeAndEncryptFile(object obj, string password)
        {
            // The caller owns the returned stream; it is rewound so it can be read straight away.
            MemoryStream ms = new MemoryStream();
            SerializeAndEncryptFile(obj, ms, password);
            //pour stream pointer to the beginning
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }
        
        /// <summary>
        /// Serialize and encrypt an object graph and pass to the output stream.
        /// </summary>
        public void SerializeAndEncryptFile(object obj, Stream output, string password)
        {
            //Rijndael helps us to do encryption, hashing and so forth
            RijndaelManaged aes = new RijndaelManaged();

            //This is one implementation of the abstract class SymmetricAlgorithm.
            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                // The hardcoded 32 and 16 match RijndaelManaged's default 256-bit key and 128-bit
                // block, which the decrypt side reads from KeySize and BlockSize. Change both
                // sides together.
                byte[] key = pdb.GetBytes(32);
                byte[] iv = pdb.GetBytes(16);

                using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
                {
                    using (MemoryStream serializer = new MemoryStream())
                    {
                        //Serialize the object into the memory stream
                        XmlSerializer xmlStream = XmlSerializer.FromTypes(new[] { obj.GetType() })[0];
                        // The serializer is built from the runtime type of obj, so obj must not be
                        // null and callers must deserialize with that same type as T.
                        xmlStream.Serialize(serializer, obj);

                        //pour stream pointer to the beginning
                        serializer.Seek(0, SeekOrigin.Begin);

                        //Encrypt the stream to the output stream
                        PerformEncryption(encryptor, serializer, output);

                        //close the streams
                        serializer.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Deserialize an object and decryt.
        /// </summary>
        public T DeserializeAndDecryptFile<T>(byte[] data, string Password)
            where T : class
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                // The whole array is decrypted, since PerformDecryption rewinds the stream to its
                // start.
                return this.DeserializeAndDecryptFile<T>(ms, Password);
            }
        }
        /// <summary>
        /// Deserialize an object and decryt.
        /// </summary>
        public T DeserializeAndDecryptFile<T>(Stream inputStream, string Password)
            where T : class
        {
            //Rijndael helps us to do encryption, hashing and so forth
            RijndaelManaged aes = new RijndaelManaged();

            //This is one implementation of the abstract class SymmetricAlgorithm.
            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                //generate the key from the shared secret and the salt
                byte[] key = pdb.GetBytes(aes.KeySize / 8);

                //generate the IV
                byte[] iv = pdb.GetBytes(aes.BlockSize / 8);

                //Create a decrytor to perform the stream transform.                
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                {

                    //Create the streams used for decryption.
                    using (MemoryStream serializer = new MemoryStream())
                    {
                        //decrypt and write to memory stream
                        PerformDecryption(decryptor, inputStream, serializer);

                        //pour stream pointer to the beginning
                        serializer.Seek(0, SeekOrigin.Begin);

                        // T must be the type that was serialized. Deserialize fails on other XML,
                        // and as T returns null if the result is not a T.
                        XmlSerializer xmlStream = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                        return xmlStream.Deserialize(serializer) as T;

                    }
                }
            }
        }

        public override void EncryptFile(string inputFilePath, string outputFilePath, string Password)
        {
            //Rijndael helps us to do encryption, hashing and so forth
            RijndaelManaged aes = new RijndaelManaged();

            //This is one implementation of the abstract class SymmetricAlgorithm.
            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                // 32 key bytes and 16 IV bytes, the same as DecryptFile gets from the default
                // KeySize/8 and BlockSize/8.
                byte[] key = pdb.GetBytes(32);
                byte[] iv = pdb.GetBytes(16);

                using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
                {
                    //perform the actual encryption
                    PerformEncryption(encryptor, inputFilePath, outputFilePath);
                }
            }
        }

        public override void DecryptFile(string inputFilePath, string outputFilePath, string Password)
        {
                // KeySize and BlockSize are the defaults here, 256 and 128 bits, giving 32 and 16
                // bytes to match EncryptFile.
                RijndaelManaged aes = new RijndaelManaged();

                //This is one implementation of the abstract class SymmetricAlgorithm.
                using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
                {
                    //generate the key from the shared secret and the salt
                    byte[] key = pdb.GetBytes(aes.KeySize / 8);

                    //generate the IV
                    byte[] iv = pdb.GetBytes(aes.BlockSize / 8);

                    //Create a decrytor to perform the stream transform.                
                    using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                    {
                        //perform the decryption
                        PerformDecryption(decryptor, inputFilePath, outputFilePath);

                    }
                }
            
        }
        /// <summary>
        /// Encrypts a given text.
        /// For instance, a password.
        /// </summary>
        /// <param name="clearText">Text to encrypt</param>
        /// <returns>An encypted string</returns>
        public string EncryptString(string clearText, string Password)
        {
            // Arguments are evaluated left to right, so the first 32 derived bytes become the key
            // and the next 16 the IV, as in DecryptString.
            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                byte[] encryptedData = EncryptString(Encoding.Unicode.GetBytes(clearText),
                    pdb.GetBytes(32), pdb.GetBytes(16));
                pdb.Dispose();
                // For example, "ab" is 4 UTF-16 bytes, padded to one 16-byte block, which gives 24
                // Base64 characters.
                return Convert.ToBase64String(encryptedData);
            }

        }
        /// <summary>
        /// Decrypts a text entity using Rijndeal algorithm
        /// </summary>
        /// <param name="cipherText">Text to be decrypted</param>
        /// <returns>A string of the decrypted text</returns>
        public string DecryptString(string cipherText, string Password)
        {
            // Input that is not Base64 throws FormatException before any key is derived.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            using (PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }))
            {
                byte[] decryptedData = DecryptString(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
                pdb.Dispose();
                // This must decode with Encoding.Unicode, because EncryptString encodes with it.
                return System.Text.Encoding.Unicode.GetString(decryptedData);
            }

        }
        /// <summary>
        /// This function decrypts data and returns the decrypted data in array of bytes
        /// </summary>
        /// <param name="cipherData">Data to be decrypted</param>
        /// <param name="Key">Byte array of key</param>
        /// <param name="IV">Byte array of initialization vector</param>
        /// <returns>Decrypted string in array of bytes</returns>
        private byte[] DecryptString(byte[] cipherData, byte[] Key, byte[] IV)
        {
            //create a memory stream for outputing data
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                //Create Rijndael algorithm object
                Rijndael Alg = Rijndael.Create();

                //Set the key and IV
                Alg.Key = Key;
                // A 32-byte key and a 16-byte IV are valid for Rijndael with its 128-bit block.
                Alg.IV = IV;

                //Create CryptoStream fro decryption
                using (CryptoStream decryptStream = new CryptoStream(ms,
                                                Alg.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    //Start decrypting
                    decryptStream.Write(cipherData, 0, cipherData.Length);
                    // The final block must be flushed before ms.ToArray, or the last block is
                    // missing; for decryption this is also where the padding is removed.
                    decryptStream.FlushFinalBlock();
                    decryptStream.Flush();
                    decryptStream.Close();
                }
                //return decrypted string
                return ms.ToArray();
            }
        }
        /// <summary>
        /// This function encrypts a string and returns the encrypted data in array of bytes
        /// </summary>
        /// <param name="clearText">Data to be encrypted</param>
        /// <param name="Key">Byte array of key</param>
        /// <param name="IV">Byte array of initialization vector</param>
        /// <returns>encrypted string in array of bytes</returns>
        private static byte[] EncryptString(byte[] clearText, byte[] Key, byte[] IV)
        {
            //create a memory stream to store encrypted data
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                //create Rijndeal Algorithm
                Rijndael Alg = Rijndael.Create();
                //Set the Key and IV
                Alg.Key = Key;
                Alg.IV = IV;

                //create cryptostream for encryption
                using (CryptoStream encryptStream = new CryptoStream(ms,
                                                Alg.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    //encrypt the data
                    encryptStream.Write(clearText, 0, clearText.Length);
                    // The final padded block must be flushed before ms.ToArray reads the buffer.
                    encryptStream.FlushFinalBlock();
                    encryptStream.Flush();
                    encryptStream.Close();
                }

                //return the encrypted data
                return ms.ToArray();
            }
        }

    }

    /// <summary>
    /// Encrypt and decrypt using TripleDES algorithm
    /// </summary>
    public class TripleDes : BaseEncryption
    {

        private TripleDes()
        {

        }
        /// <summary>
        /// A single shared instance is returned by Create after its first call.
        /// </summary>
        private static TripleDes mInstance;
        /// <summary>
        /// TripleDES defaults to a 192-bit key and a 64-bit block, so the key is 24 bytes and the
        /// IV is 8 bytes.
        /// </summary>
        private TripleDES mTripleDes = TripleDES.Create();

        /// <summary>
        /// Create an instance of the class
        /// </summary>
        public static TripleDes Create()
        {
            if (mInstance == null)
            {
                mInstance = new TripleDes();
            }

            return mInstance;

        }

        /// <summary>
        /// The same rules apply as in Rc2Helper: fixed salt, key before IV, and sizes from the
        /// shared algorithm object.
        /// </summary>
        public override void EncryptFile(string inputFilePath, string outputFilePath, string Password)
        {
            //create an array of bytes to encrypt password
            byte[] saltBytes = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //use derive bytes to generage random key
            PasswordDeriveBytes pwdBytes = new PasswordDeriveBytes(
                Password, saltBytes);

            //Get key
            byte[] key = pwdBytes.GetBytes(mTripleDes.KeySize / 8);
            //get IV
            byte[] IV = pwdBytes.GetBytes(mTripleDes.BlockSize / 8);

            //create encryptor
            ICryptoTransform encryptor = mTripleDes.CreateEncryptor(key, IV);

            //perform encryption
            this.PerformEncryption(encryptor, inputFilePath, outputFilePath);
        }

        /// <summary>
        /// This mirrors EncryptFile; keep the salt, the order and the sizes identical.
        /// </summary>
        public override void DecryptFile(string inputFilePath, string outputFilePath, string Password)
        {
            //create an array of bytes to encrypt password
            byte[] saltBytes = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //use derive bytes to generage random key
            PasswordDeriveBytes pwdBytes = new PasswordDeriveBytes(
                Password, saltBytes);

            //Get key
            byte[] key = pwdBytes.GetBytes(mTripleDes.KeySize / 8);
            //get IV
            byte[] IV = pwdBytes.GetBytes(mTripleDes.BlockSize / 8);

            //create decryptor
            ICryptoTransform decryptor = mTripleDes.CreateDecryptor(key, IV);

            //perform decryption
            this.PerformDecryption(decryptor, inputFilePath, outputFilePath);
        }
    }

}
