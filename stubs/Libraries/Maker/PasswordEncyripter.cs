// Stand-in for the maker's PasswordEncryption library, which no registry serves. Its scheme is this
// stand-in's own, not the maker's: a stored password is the Base64 form of its UTF-8 bytes.
using System;
using System.Text;

namespace PasswordEncryption
{
    public static class PasswordEncyripter
    {
        public static string Decrypt(string encrypted)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encrypted ?? string.Empty));
        }
    }
}
