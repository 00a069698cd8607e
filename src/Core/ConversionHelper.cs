/*
 * Turns integers into Roman numerals by greedy subtraction over paired value and digit tables,
 * largest first, and turns an ItemLevel into its Roman level text.
 */
using System.Text;

namespace RallaLia.DiceBreaker.Core
{
    public static class ConversionHelper
    {
        private static readonly int[] RomanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] RomanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        public static string ToRomanNumber(int n)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < RomanValues.Length; i++)
            {
                // Each table entry is used as often as it fits. For example, 14 takes X (4 left),
                // then IV (0 left), giving XIV; zero or negative n gives an empty string.
                while (n >= RomanValues[i])
                {
                    result.Append(RomanDigits[i]);
                    n -= RomanValues[i];
                }
            }
            return result.ToString();
        }

        // Lv1 is "I"; no level gives an empty text.
        public static string ItemLevelToString(ItemLevel level)
        {
            return ToRomanNumber((sbyte)level + 1);
        }
    }
}
