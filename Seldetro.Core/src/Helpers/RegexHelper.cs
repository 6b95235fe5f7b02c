/*
 * Builds and applies regular expressions that extract reply contents, check prefixes, validate
 * numeric or length-limited input and number named placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Seldetro.Core.Helpers
{
    public static class RegexHelper
    {
        public static string GetInsideWandResponseOk(string input)
        {
            // Takes the first OK(...) anywhere in the input, ignoring case, whose contents are
            // letters, digits, commas or hyphens; for example, "ok(12,A-3)" gives "12,A-3".
            var match = Regex.Match(input, @"OK\(([A-Za-z0-9,\-]+)\)", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return null;
            }
            return match.Groups[1].Success ? match.Groups[1].Value : null;
        }

        public static bool StartWith(string value, List<string> starters)
        {
            if (starters == null || string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Starters are joined without escaping, so ["AB","C"] gives "^(AB|C)" and any regex
            // symbols in a starter act as syntax. An empty list gives "^()", which matches any
            // value.
            var pattern = "^(" + GenerateRegexOrExpression(starters) + ")";
            return Regex.Match(value, pattern, RegexOptions.IgnoreCase).Success;
        }

        public static string GenerateRegexOrExpression(List<string> list)
        {
            return list == null || list.Count == 0 ? string.Empty : string.Join("|", list);
        }

        public static string GetDecimalRegexExpression(int maxLength, int numbersAfterThePoint)
        {
            // With maxLength 6 and 2 decimals, the pattern is ^[1-9][\d]{0,3}[\.]?[\d]{0,2}$: a
            // non-zero first digit, up to three more digits, an optional point and up to two
            // digits, so "0.5" fails. Out-of-range arguments give an empty string.
            return maxLength > 0 && (numbersAfterThePoint >= 0) && (numbersAfterThePoint + 1 < maxLength) ? $"^[1-9][\\d]{{0,{maxLength - 1 - numbersAfterThePoint}}}[\\.]?[\\d]{{0,{numbersAfterThePoint}}}$" : string.Empty;
        }

        public static string GetLengthRestrictionRegexExpression(int maxLength)
        {
            return maxLength > 0 ? "^.{0," + maxLength + "}$" : string.Empty;
        }

        public static string GetDigitsOnlyFromString(string text)
        {
            // Keeps only the first run of digits, so "ab12cd34" gives "12"; text with no digits
            // gives an empty string.
            return Regex.Match(text, @"\d+").Value;
        }

        public static string ReplaceCurlyBracketsWordToInt(string input)
        {
            int index = 0;
            // Each {letters} placeholder is numbered in order of appearance, including repeats, so
            // "{a} {b} {a}" gives "{0} {1} {2}".
            return Regex.Replace(input ?? string.Empty, @"{([A-Za-z])+}", match => $"{{{index++}}}");
        }
    }
}
