/*
 * Protects secrets with Windows DPAPI (ProtectedData, LocalMachine scope). EncryptString turns a
 * SecureString into UTF-16 bytes, protects them and returns Base64, and DecryptString reverses
 * these steps into a read-only SecureString. Both calls need the same entropy bytes.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;

    public static class EncryptionHelper
    {
        /// <summary>
        /// Encrpyts SecureString to string
        /// The entropy should be used the same way
        /// </summary>
        public static string EncryptString(SecureString input, byte[] entropy)
        {
            // LocalMachine scope lets any process on this computer unprotect the data given the
            // same entropy, and the data will not decrypt on another machine.
            byte[] encryptedBytes = ProtectedData.Protect(
                Encoding.Unicode.GetBytes(ToString(input)),
                entropy,
                DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(encryptedBytes);
        }

        /// <summary>
        /// Decrypts string to SecureString
        /// The entropy should be used the same way as in the EncryptString method
        /// </summary>
        public static SecureString DecryptString(string encryptedData, byte[] entropy)
        {
            // Any failure, such as bad Base64, different entropy or another machine's data,
            // returns an empty SecureString, so callers cannot tell it apart from an empty secret.
            try
            {
                byte[] decryptedBytes = ProtectedData.Unprotect(
                    Convert.FromBase64String(encryptedData),
                    entropy,
                    DataProtectionScope.LocalMachine);
                return ToSecureString(Encoding.Unicode.GetString(decryptedBytes));
            }
            catch
            {
                return new SecureString();
            }
        }

        public static SecureString ToSecureString(string input)
        {
            // A null input makes the foreach throw a NullReferenceException; MakeReadOnly keeps
            // callers from changing the returned secret.
            SecureString secure = new SecureString();
            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToString(SecureString input)
        {
            string returnValue = string.Empty;
            // Copies through an unmanaged BSTR, which the finally block zeroes and frees even if
            // the copy throws; the returned managed string is not cleared.
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }
    }
}
