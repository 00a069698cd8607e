/*
 * Returns a copy of the string with one character replaced; an index out of range throws.
 */
namespace RallaLia.DiceBreaker
{
    public static class StringExtensions
    {
        public static string ReplaceAt(this string s, int index, char c)
        {
            char[] chars = s.ToCharArray();
            chars[index] = c;
            return new string(chars);
        }
    }
}
