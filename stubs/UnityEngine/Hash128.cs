// Stand-in for UnityEngine.Hash128 (Unity engine): a 128-bit hash written as 32 hex digits.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Hash128
    {
        private ulong _high;
        private ulong _low;

        public static Hash128 Parse(string hashString)
        {
            string digits = hashString.Trim().PadLeft(32, '0');
            if (digits.Length != 32)
            {
                throw new FormatException("A Hash128 has 32 hex digits: " + hashString);
            }
            Hash128 hash = new Hash128();
            hash._high = ulong.Parse(digits.Substring(0, 16), NumberStyles.HexNumber);
            hash._low = ulong.Parse(digits.Substring(16), NumberStyles.HexNumber);
            return hash;
        }

        public override string ToString()
        {
            return _high.ToString("x16") + _low.ToString("x16");
        }
    }
}
