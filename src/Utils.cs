using System;

namespace tov_vista
{
    static class Utils
    {
        /// <summary>
        /// Counts the places where pattern stands in text, without overlaps.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i, StringComparison.Ordinal)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }
    }
}
