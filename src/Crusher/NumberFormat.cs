using System;

namespace Crusher
{
    public static class NumberFormat
    {
        private static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

        /// <summary>
        /// Shortens a number by thousands with up to two decimals cut, not rounded: 950 gives
        /// "950", 1500 "1.5K", 2300000 "2.3M".
        /// </summary>
        public static string Compact(this double value)
        {
            int step = 0;

            while (value >= 1000 && step < Suffixes.Length - 1)
            {
                value /= 1000;
                step++;
            }

            // The small margin keeps 2.3, stored as 2.2999..., from being cut to 2.29.
            return (Math.Floor(value * 100 + 1e-6) / 100).ToString("0.##") + Suffixes[step];
        }
    }
}
