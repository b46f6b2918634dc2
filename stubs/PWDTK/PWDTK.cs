// Stand-in for the main file of the PWDTK password library, which is missing: random salts and
// PBKDF2 (HMAC-SHA512) hashes. Only what RecoveryTokenService uses.
using System.Security.Cryptography;

namespace BRARERIX.Service.Security.PWDTK_DOTNET451.PWDTK
{
    public static class PWDTK
    {
        private const int HashLength = 64;

        public static byte[] GetRandomSalt(int saltLength)
        {
            var salt = new byte[saltLength];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            return salt;
        }

        public static byte[] PasswordToHash(byte[] salt, string password, int iterations)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations, HashAlgorithmName.SHA512))
                return pbkdf2.GetBytes(HashLength);
        }
    }

    /// <summary>
    /// What a password must hold.
    /// </summary>
    public struct PasswordPolicy
    {
        public readonly int ForceXUpperCase;
        public readonly int ForceXNonAlphaNumeric;
        public readonly int ForceXNumeric;
        public readonly int PasswordMinLength;
        public readonly int PasswordMaxLength;

        public PasswordPolicy(int xUpper, int xNonAlphaNumeric, int xNumeric, int minLength, int maxLength)
        {
            ForceXUpperCase = xUpper;
            ForceXNonAlphaNumeric = xNonAlphaNumeric;
            ForceXNumeric = xNumeric;
            PasswordMinLength = minLength;
            PasswordMaxLength = maxLength;
        }
    }
}
