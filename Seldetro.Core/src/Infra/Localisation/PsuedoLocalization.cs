/*
 * Turns display text into pseudo-localized text. PsuedoTranslate splits the input on '\n' and
 * trims each line, then hands it to PsuedoLine. PsuedoLine maps the line's characters through
 * PseudoWord, appends a slice of fixed filler text sized by the constructor's percentage (mapped
 * the same way) and wraps the result in brackets. The lines are then joined again with '\n'. The
 * only state is that percentage, set once in the constructor and read for every line.
 */
using System;
using System.Linq;

namespace Seldetro.Core.Infra.Localisation
{
    /// <summary>
    /// Produces accented, lengthened text so layout truncation and hard-coded strings show up in
    /// testing.
    /// </summary>
    public class PsuedoLocalization
    {
        /// <summary>
        /// Held as a whole percentage, not a fraction, so 30 means 30%. A negative value makes the
        /// filler length negative, and Substring in PsuedoLine then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        double _inflatePrecentage;

        /// <summary>
        /// The percentage is of the original line length, e.g. 50 on a 10-character line appends 5
        /// filler characters.
        /// </summary>
        public PsuedoLocalization(double precntage)
        {
            _inflatePrecentage = precntage;
        }

        /// <summary>
        /// text must not be null, because Split is called on it directly.
        /// </summary>
        public string PsuedoTranslate(string text)
        {
            // Each line is trimmed and wrapped separately so newlines survive; a single empty or
            // whitespace-only line gives an empty result, but blank lines inside multi-line text
            // still yield "[]".
            var texts = text.Split('\n');
            var psuedoText = string.Empty;
            // More than one element means the text held at least one '\n'. A trailing newline adds
            // an empty last element, so "Ab\n" becomes "[Âβ]\n[]".
            if (texts.Count() > 1)
            {
                int i = 0;
                // The loop stops one short of the end so the separator goes only between lines,
                // and the last line is handled after it without a trailing '\n'.
                while (i < texts.Count() - 1)
                {
                    // Trim also strips '\r', so CRLF input leaves no carriage returns inside the
                    // brackets.
                    var breakedText = texts[i].Trim();
                    psuedoText += PsuedoLine(breakedText) + "\n";
                    i++;
                }
                var lineText = texts[i].Trim();
                psuedoText += PsuedoLine(lineText);
            }
            else
            {
                // Split always returns at least one element, so index 0 exists even for an empty
                // string.
                var lineText = texts[0]?.Trim();
                if (!string.IsNullOrEmpty(lineText))
                    psuedoText += PsuedoLine(lineText);
            }
            return psuedoText;
        }

        private string PsuedoLine(string before)
        {
            string psuedoLine = PseudoWord(before);
            // Filler is capped at the fill text length, so very high percentages stop growing once
            // it is used up.
            var length = (int)Math.Round((double)(before.Length * _inflatePrecentage) / 100);
            // The verbatim literal keeps the line break and the next line's leading spaces as part
            // of the filler.
            const string fillText = @" lorem ipsum dolor sit amet, consectetur adipiscing elit. Nunc eget urna laoreet, accumsan 
            felis at, dapibus elit. In ut tempus mauris. Sed eget sagittis arcu, in condimentum purus. Curabitur vitae congue elit.";
            // Worked example: "Hello" at 50% gives 5 * 50 / 100 = 2.5. Math.Round uses banker's
            // rounding by default, so this becomes 2. The filler slice is " l", mapped to " ℓ",
            // and the line becomes "[Hèℓℓô ℓ]".
            psuedoLine += PseudoWord(fillText.Substring(0, Math.Min(length, fillText.Length)));
            // Brackets make clipping at either end visible.
            return $"[{psuedoLine}]";
        }

        /// <summary>
        /// Maps ASCII letters to look-alike characters; anything else, digits and punctuation
        /// included, passes through unchanged.
        /// </summary>
        private string PseudoWord(string before)
        {
            string psuedo = string.Empty;
            char[] source = before.ToCharArray();
            // Each UTF-16 unit is mapped on its own. Surrogate halves fall through to the default
            // case, so characters outside the basic plane come back as the same pair.
            for (int i = 0; i < before.Length; i++)
            {
                char c = source[i];
                string rc;
                // The mapping does not keep case or character class. For example, 'j' becomes "J",
                // 'q' becomes the digit "9" and several capitals map to themselves, so the output
                // cannot be turned back into the input.
                switch (c)
                {
                    case 'a':
                        rc = "á"; break;
                    case 'b':
                        rc = "β"; break;
                    case 'c':
                        rc = "ç"; break;
                    case 'd':
                        rc = "δ"; break;
                    case 'e':
                        rc = "è"; break;
                    case 'f':
                        rc = "ƒ"; break;
                    case 'g':
                        rc = "ϱ"; break;
                    case 'h':
                        rc = "λ"; break;
                    case 'i':
                        rc = "ï"; break;
                    case 'j':
                        rc = "J"; break;
                    case 'k':
                        rc = "ƙ"; break;
                    case 'l':
                        rc = "ℓ"; break;
                    case 'm':
                        rc = "₥"; break;
                    case 'n':
                        rc = "ñ"; break;
                    case 'o':
                        rc = "ô"; break;
                    case 'p':
                        rc = "ƥ"; break;
                    case 'q':
                        rc = "9"; break;
                    case 'r':
                        rc = "ř"; break;
                    case 's':
                        rc = "ƨ"; break;
                    case 't':
                        rc = "ƭ"; break;
                    case 'u':
                        rc = "ú"; break;
                    case 'v':
                        rc = "Ʋ"; break;
                    case 'w':
                        rc = "ω"; break;
                    case 'x':
                        rc = "ж"; break;
                    case 'y':
                        rc = "¥"; break;
                    case 'z':
                        rc = "ƺ"; break;
                    case 'A':
                        rc = "Â"; break;
                    case 'B':
                        rc = "ß"; break;
                    case 'C':
                        rc = "Ç"; break;
                    case 'D':
                        rc = "Ð"; break;
                    case 'E':
                        rc = "É"; break;
                    case 'F':
                        rc = "F"; break;
                    case 'G':
                        rc = "G"; break;
                    case 'H':
                        rc = "H"; break;
                    case 'I':
                        rc = "Ì"; break;
                    case 'J':
                        rc = "J"; break;
                    case 'K':
                        rc = "K"; break;
                    case 'L':
                        rc = "£"; break;
                    case 'M':
                        rc = "M"; break;
                    case 'N':
                        rc = "N"; break;
                    case 'O':
                        rc = "Ó"; break;
                    case 'P':
                        rc = "Þ"; break;
                    case 'Q':
                        rc = "Q"; break;
                    case 'R':
                        rc = "R"; break;
                    case 'S':
                        rc = "§"; break;
                    case 'T':
                        rc = "T"; break;
                    case 'U':
                        rc = "Û"; break;
                    case 'V':
                        rc = "V"; break;
                    case 'W':
                        rc = "W"; break;
                    case 'X':
                        rc = "X"; break;
                    case 'Y':
                        rc = "Ý"; break;
                    case 'Z':
                        rc = "Z"; break;
                    default:
                        rc = c.ToString(); break;
                }
                // Characters are appended one by one, so for "Hi 2" the result builds up as "H",
                // "Hï", "Hï " and then "Hï 2".
                psuedo += rc;
            }
            return psuedo;
        }
    }
}
