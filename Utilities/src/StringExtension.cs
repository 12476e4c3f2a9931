/*
 * String extensions for display that shorten long text to its two ends around an ellipsis and
 * replace line-break characters.
 */
using System;

namespace Utilities
{
    public static class StringExtension
    {
        public static string ToShortenedNotation(this string input, int threshold = 15, int maxSholderLenth = 15)
        {
            if (input.Length < threshold)
                return input;

            // With a length of 20, 20 is not above 35, so each side keeps (20-5)/2 = 7 characters
            // for 19 in total; length 100 keeps 15 per side.
            var sholderLenth = input.Length > 2 * maxSholderLenth + " ... ".Length
                ? maxSholderLenth
                : (input.Length - " ... ".Length) / 2;

            var beginning = input.Substring(0, sholderLenth);
            var end = input.Substring(input.Length - sholderLenth);

            return beginning + " ... " + end;
        }

        public static string EliminateEols(this string input, char replacement = ' ')
        {
            // CR and LF are replaced separately, so a CRLF pair yields two replacement characters.
            return input.Replace('\n', replacement)
                .Replace('\r', replacement);
        }
    }
}
