/*
 * Enumerates selectable hash algorithm options; the first member, ANone, has value 0 and so is the
 * default of an uninitialized field.
 */
using System.Security.Cryptography;

namespace AHash
{
    public enum HashAlgoritm
    {
        ANone,
        AMD5Cng,
        AMD5Crypto,
        ARIPE160Managed,
        ASHA1Cng,
        ASHA1Crypto,
        ASHA1Managed,
        ASHA256Cng,
        ASHA256Crypto,
        ASHA256Managed,
        ASHA384Cng,
        ASHA384Crypto,
        ASHA384Managed,
        ASHA512Cng,
        ASHA512Crypto,
        ASHA512Managed,
    }
}
