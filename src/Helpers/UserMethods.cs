/*
 * Tests the shape of a mail address: exactly one @, no whitespace, and a dot after the @. Null
 * input throws.
 */
namespace P7DataCenter.Helpers
{
    public static class UserMethods
    {
        public static bool IsMailAddress(string address)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
