/*
 * Mirrors HashAlgoritm member for member in order, so casting by integer value maps each option to
 * its like-named counterpart.
 */
namespace Ixtario.ANet
{
    public enum AlgoritmHash
    {
        None,
        Amd5Cng,
        Amd5Crypto,
        Aripe160Managed,
        Asha1Cng,
        Asha1Crypto,
        Asha1Managed,
        Asha256Cng,
        Asha256Crypto,
        Asha256Managed,
        Asha384Cng,
        Asha384Crypto,
        Asha384Managed,
        Asha512Cng,
        Asha512Crypto,
        Asha512Managed,
    }
}
