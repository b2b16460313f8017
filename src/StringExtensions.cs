/*
 * String helpers: a null-or-empty test, ordinal case-insensitive equality, and a
 * one-byte-per-character ASCII encoding.
 */
namespace Shortcuts
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string source)
        {
            return string.IsNullOrEmpty(source);
        }

        public static bool IgnoreCaseEquals(this string source, string others)
        {
            // A null source throws NullReferenceException, because Equals is called on it.
            return source.Equals(others, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// String to bytes.
        /// </summary>
        public static byte[] ToASCII(this string s)
        {
            var bytes = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];
                // Characters above 0x7F become '?', so "é1" gives 0x3F 0x31. A surrogate pair
                // yields two '?' bytes.
                if (c <= 0x7f)
                {
                    bytes[i] = (byte)c;
                }
                else
                {
                    bytes[i] = (byte)'?';
                }
            }

            return bytes;
        }

    }
}
