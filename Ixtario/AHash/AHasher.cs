/*
 * Computes a digest over a slice of a byte array with one of fifteen .NET hash implementations
 * chosen by an enum value, and reports the digest size in bytes for each value. GetHash and
 * HashLength handle the same fifteen enum cases. For a listed value that hashes without error, the
 * returned array's length equals HashLength.
 */
using System;
using System.Security.Cryptography;


namespace AHash
{
    public static class AHasher
    {
        /// <summary>
        /// Hashes length bytes of source starting at sourceIndex; bytes outside that range do not
        /// affect the result.
        /// </summary>
        public static byte[] GetHash(byte[] source, int sourceIndex, int length, HashAlgoritm algo)
        {
            // Stays an empty array when algo matches no case or when hashing throws, so an empty
            // result is the only failure signal.
            byte[] result = new byte[0];
            try
            {
            // The Cng, CryptoServiceProvider and Managed variants of one algorithm give identical
            // digests for the same input; only the underlying implementation differs.
            switch (algo)
            {
                case HashAlgoritm.AMD5Cng:
                    // Each implementation is created for one call and disposed by using right
                    // after, so nothing is shared between calls.
                    using (MD5Cng algon = new MD5Cng())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.AMD5Crypto:
                    using (MD5CryptoServiceProvider algon = new MD5CryptoServiceProvider())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ARIPE160Managed:
                    using (RIPEMD160Managed algon = new RIPEMD160Managed())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA1Cng:
                    using (SHA1Cng algon = new SHA1Cng())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA1Crypto:
                    using (SHA1CryptoServiceProvider algon = new SHA1CryptoServiceProvider())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA1Managed:
                    using (SHA1Managed algon = new SHA1Managed())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA256Cng:
                    using (SHA256Cng algon = new SHA256Cng())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA256Crypto:
                    using (SHA256CryptoServiceProvider algon = new SHA256CryptoServiceProvider())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA256Managed:
                    using (SHA256Managed algon = new SHA256Managed())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA384Cng:
                    using (SHA384Cng algon = new SHA384Cng())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA384Crypto:
                    using (SHA384CryptoServiceProvider algon = new SHA384CryptoServiceProvider())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA384Managed:
                    using (SHA384Managed algon = new SHA384Managed())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA512Cng:
                    using (SHA512Cng algon = new SHA512Cng())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA512Crypto:
                    using (SHA512CryptoServiceProvider algon = new SHA512CryptoServiceProvider())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
                case HashAlgoritm.ASHA512Managed:
                    using (SHA512Managed algon = new SHA512Managed())
                        result = algon.ComputeHash(source, sourceIndex, length);
                    break;
            }
            }
            catch ( Exception e)
            {
                // An out-of-range index or length or a null source ends here with a console
                // message rather than an exception.
                Console.WriteLine("Ошибка в GetHash:" + e.Message);
            }
            return result;       
        }


        /// <summary>
        /// Gives the digest size in bytes, which is the algorithm's output bits divided by eight:
        /// SHA-256 gives 256 / 8 = 32.
        /// </summary>
        public static short HashLength(HashAlgoritm algo)
        {
            switch (algo)
            {
                case HashAlgoritm.AMD5Cng:
                case HashAlgoritm.AMD5Crypto:
                    // MD5 outputs 128 bits, so 16 bytes.
                    return 16;
                // RIPEMD-160 and SHA-1 both output 160 bits, so 20 bytes.
                case HashAlgoritm.ARIPE160Managed:
                    return 20;   
                case HashAlgoritm.ASHA1Cng:
                case HashAlgoritm.ASHA1Crypto:
                case HashAlgoritm.ASHA1Managed:
                    return 20;
                case HashAlgoritm.ASHA256Cng:
                case HashAlgoritm.ASHA256Crypto:
                case HashAlgoritm.ASHA256Managed:
                    return 32;
                // SHA-384 and SHA-512 give 384 / 8 = 48 and 512 / 8 = 64 bytes.
                case HashAlgoritm.ASHA384Cng:
                case HashAlgoritm.ASHA384Crypto:
                case HashAlgoritm.ASHA384Managed:
                    return 48;
                case HashAlgoritm.ASHA512Cng:
                case HashAlgoritm.ASHA512Crypto:
                case HashAlgoritm.ASHA512Managed:
                    return 64;
                // Unknown enum values give 0, while GetHash gives an empty array for them, so both
                // report zero length.
                default:
                    return 0;
            }    
           
        }
    }
}
