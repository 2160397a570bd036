using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ralbeMex
{
    /// <summary>
    /// Class API for Encrypting and Decrypting string based on password (i.e. Public key).
    /// 
    /// This code provides your application with the ability to encrypt and 
    /// decrypt sensitive strings, like passwords, so that you can safely store
    /// them in a configuration file, or on disk, in an encrypted manner.
    /// 
    /// </summary>
    public class AppEncryption
    {
        private SymmetricAlgorithm symAlgorithm;
        private EncryptionAlgorithm algorithmID;
        private string _publicKey = String.Empty;
        private byte[] private_Key;
        private byte[] private_IV;

        public enum EncryptionAlgorithm
        {
            DES = 0,
            RC2,
            Rijndael,
            TripleDES
        };

        private enum TransformDirection
        {
            Encrypt = 0,
            Decrypt
        }

        public AppEncryption()
        {
            // GetKeyBytes reads LegalKeySizes from this instance before GetCryptoTransform
            // replaces it, so key sizing follows whichever algorithm was created last.
            symAlgorithm = new DESCryptoServiceProvider();
            algorithmID = EncryptionAlgorithm.DES;
        }

        /// <summary>
        /// Gets or sets The Public Key (i.e. Password) used for Encrypting and Decrypting data
        /// </summary>
        public string PublicKey
        {
            get{
                return _publicKey;
            }set{
                _publicKey = value;
            }
        }

        /// <summary>
        /// Gets or Sets The specific encryption key used
        /// </summary>
        public byte[] EncryptionKey
        {
            get{
                return private_Key;
            }set{
                private_Key = value;
            }
        }

        /// <summary>
        /// Gets or Sets The Initialisation Vector used for encryption/decryption.
        /// </summary>
        public byte[] EncryptionIV
        {
            get{
                return private_IV;
            }set{
                private_IV = value;
            }
        }

        /// <summary>
        /// To create the applicable encryption key based on the publicKey (Password).
        /// </summary>
        /// <param name="bytesKey">The Byte array for the encryption key</param>
        /// <param name="direction">The direction of the encryption - Encrypt or Decrypt</param>
        /// <returns></returns>
        private ICryptoTransform GetCryptoTransform(byte[] bytesKey, TransformDirection direction)
        {
            // A new algorithm object is built on every call, so settings made on the previous one
            // are not kept.
            switch (algorithmID) {
                case EncryptionAlgorithm.DES:
                    symAlgorithm = new DESCryptoServiceProvider();
                    symAlgorithm.Mode = CipherMode.CBC;
                    break;
                case EncryptionAlgorithm.TripleDES:
                    symAlgorithm = new TripleDESCryptoServiceProvider();
                    symAlgorithm.Mode = CipherMode.CBC;
                    break;
                case EncryptionAlgorithm.RC2:
                    symAlgorithm = new RC2CryptoServiceProvider();
                    symAlgorithm.Mode = CipherMode.CBC;
                    break;
                case EncryptionAlgorithm.Rijndael:
                    symAlgorithm = new RijndaelManaged();
                    symAlgorithm.Mode = CipherMode.CBC;
                    break;
                default:
                    throw new CryptographicException("Algorithm ID '" + algorithmID + "' not supported.");
            }

            // Whatever was assigned to EncryptionKey is overwritten by the key built from
            // PublicKey.
            private_Key = bytesKey;
            // The IV is copied from the key only while unset. After the first call it keeps that
            // key's bytes even if PublicKey changes. It must match the block size, which for DES
            // is 8 bytes, the same as its key.
            if (private_IV == null) {
                private_IV = bytesKey;
            }

            switch (direction) {
                case TransformDirection.Encrypt:
                    return symAlgorithm.CreateEncryptor(private_Key, private_IV);

                case TransformDirection.Decrypt:
                    return symAlgorithm.CreateDecryptor(private_Key, private_IV);

                default:
                    throw new CryptographicException("Un-known direction '" + direction + "' not supported.");
            }
        }

        /// <summary>
        /// To create the encryption key bytes based on the passed key
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        private byte[] GetKeyBytes(string Key)
        {
            int i = 0;

            if (symAlgorithm.LegalKeySizes.Length > 0) {
                // DES reports a minimum of 64 bits with a skip of 0. The loop then never grows, so
                // only passwords of up to 8 characters give a legal key. For example, "abc"
                // becomes "abc" plus five spaces.
                int KeySizeBits = symAlgorithm.LegalKeySizes[0].MinSize;

                while ((Key.Length * 8) > KeySizeBits)
                {
                    KeySizeBits += symAlgorithm.LegalKeySizes[0].SkipSize;
                    i++;
                    if (i > 1000) break;       // emergency exit!
                }

                // Space padding makes "abc" and "abc " produce the same key.
                Key = Key.PadRight(KeySizeBits / 8, ' ');
            }

            // ASCII turns non-ASCII characters into '?', so different passwords of that kind can
            // share a key.
            return System.Text.Encoding.ASCII.GetBytes(Key);
        }

        /// <summary>
        /// To Incrypt the passed source (text) based on the current set of private keys
        /// </summary>
        /// <param name="Source">The string value to be encrypted</param>
        /// <returns>A string based on the encrypted value</returns>
        public string Encrypt(string Source)
        {
            // Non-ASCII characters in Source become '?' and cannot be recovered on decrypt.
            byte[] sourceBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(Source);
            MemoryStream mStream = new MemoryStream();

            byte[] bytesKey = GetKeyBytes(_publicKey);
            ICryptoTransform iTrans = GetCryptoTransform(bytesKey, TransformDirection.Encrypt);

            CryptoStream cStream = new CryptoStream(mStream, iTrans, CryptoStreamMode.Write);
            cStream.Write(sourceBytes, 0, sourceBytes.Length);
            // Adds the padded final block. Without it the last partial block never reaches
            // mStream.
            cStream.FlushFinalBlock();

            byte[] bytesEncrypted = mStream.ToArray();

            // For example, 5 bytes pad to one 8-byte DES block, which is 12 Base64 characters.
            return Convert.ToBase64String(bytesEncrypted);
        }

        /// <summary>
        /// To Decrypt the passed encrypted source (text) based on the current set of private keys
        /// </summary>
        /// <param name="Source">The string value to be decrypted</param>
        /// <returns>A string based on the decrypted value</returns>
        public string Decrypt(string Source)
        {
            // Text that is not Base64 throws FormatException before any decryption.
            byte[] sourceBytes = Convert.FromBase64String(Source);
            MemoryStream mStream = new MemoryStream(sourceBytes, 0, sourceBytes.Length);

            byte[] bytesKey = GetKeyBytes(_publicKey);
            ICryptoTransform iTrans = GetCryptoTransform(bytesKey, TransformDirection.Decrypt);

            CryptoStream cStream = new CryptoStream(mStream, iTrans, CryptoStreamMode.Read);
            // StreamReader decodes as UTF-8 by default, which reads the ASCII bytes written by
            // Encrypt unchanged.
            StreamReader sReader = new StreamReader(cStream);

            return sReader.ReadToEnd();
        }

    }
}
