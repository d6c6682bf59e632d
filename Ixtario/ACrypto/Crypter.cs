/*
 * Wraps .NET RSA and Rijndael providers to turn whole byte arrays into ciphertext and back. The
 * caller builds and keys each provider. The RSA pair reports failure by printing the exception
 * message to the console and returning null, while the Rijndael pair lets exceptions pass to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;


namespace ACrypto
{
    public static class Crypter
    {
        /// <summary>
        /// Returns null instead of throwing when the provider rejects the input, so callers must
        /// check for null.
        /// </summary>
        public static byte[] RSAEncrypt(byte[] DataToEncrypt, RSACryptoServiceProvider RSA, bool DoOAEPPadding)
        {
            try
            {
                byte[] encryptedData = RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
                return encryptedData;
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в RSAEncrypt:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// The padding flag must match the one used to encrypt; a mismatch or wrong key ends in the
        /// null branch.
        /// </summary>
        public static byte[] RSADecrypt(byte[] DataToDecrypt, RSACryptoServiceProvider RSA, bool DoOAEPPadding)
        {
            try
            {
                byte[] decryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
                return decryptedData;
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в RSADecrypt:" + e.Message);
                return null;
            }
        }
        
        public static byte[] RijndaelEncrypt(byte[] DataToEncrypt, RijndaelManaged myRijndael)
        {
            byte[] encrypted;
            MemoryStream src = new MemoryStream(DataToEncrypt);
            MemoryStream memout = new MemoryStream();
            // Key and IV are read from the provider, so both must be set before the call and
            // reused unchanged for decryption.
            CryptoStream dest = new CryptoStream(memout, myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV), CryptoStreamMode.Write);
            long totalsize = DataToEncrypt.Length;
            int bsize = 4096;
            byte[] buffer = new byte[bsize]; 
            int bytesread;  
            long totalread = 0;
            // Reads in 4096-byte chunks: 5000 input bytes take one 4096-byte read and one 904-byte
            // read. For empty input the loop is skipped.
            while (totalread < totalsize)
            {
                bytesread = src.Read(buffer, 0, bsize);        
                dest.Write(buffer, 0, bytesread);    
                totalread += bytesread;   
                
            }
            // Needed before ToArray: the last partial block and its padding are only written here.
            dest.FlushFinalBlock();
            encrypted = memout.ToArray();
            dest.Close();
            dest.Dispose();
            src.Close();
            src.Dispose();
            memout.Close();
            memout.Dispose();
            return encrypted;
        }

        public static byte[] RijndaelDecrypt(byte[] DataToDecrypt, RijndaelManaged myRijndael)
        {
            MemoryStream ms = new MemoryStream(DataToDecrypt);
            MemoryStream msout = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV), CryptoStreamMode.Read);

            // Reading through the decrypting stream removes the padding; a wrong key or corrupt
            // data throws here and is not caught.
            cs.CopyTo(msout);

            byte[] decrypted;
            cs.Close();
            decrypted = new byte[msout.Length];
            msout.Seek(0, SeekOrigin.Begin);
            msout.Read(decrypted, 0, decrypted.Length);
            ms.Close();
            ms.Dispose();
            msout.Close();
            msout.Dispose();
            return decrypted;
        }
    }
}
