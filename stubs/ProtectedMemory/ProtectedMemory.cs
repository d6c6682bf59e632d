// Заглушка System.Security.Cryptography.ProtectedMemory (DPAPI Windows): в Mono Protect/Unprotect
// бросают PlatformNotSupportedException. Вызываемые члены (ATCPSocket): память шифруется на ключе,
// случайном для процесса (AES, блоки по 16 байт, как у DPAPI), и расшифровывается им же.
namespace System.Security.Cryptography
{
    internal static class ProtectedMemory
    {
        private static readonly Aes key = CreateKey();

        private static Aes CreateKey()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.None;
            aes.GenerateKey();
            return aes;
        }

        public static void Protect(byte[] userData, MemoryProtectionScope scope)
        {
            lock (key) Transform(userData, key.CreateEncryptor());
        }

        public static void Unprotect(byte[] userData, MemoryProtectionScope scope)
        {
            lock (key) Transform(userData, key.CreateDecryptor());
        }

        private static void Transform(byte[] userData, ICryptoTransform transform)
        {
            using (transform)
            {
                byte[] result = transform.TransformFinalBlock(userData, 0, userData.Length);
                Array.Copy(result, userData, result.Length);
            }
        }
    }
}
