// Replacement of MvvmCross's Android platform (binding: one parsed binding and the "Swiss" text syntax of local:MvxBind), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    internal sealed class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string SourcePath { get; set; } = string.Empty;

        public IMvxValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        /// <summary>Path of the command's parameter (Tibet's CommandParameter(Command, Path)), read from the data context.</summary>
        public string CommandParameterPath { get; set; }

        public bool HasFallbackValue { get; set; }

        public object FallbackValue { get; set; }

        public MvxBindingMode Mode { get; set; }

        public override string ToString()
        {
            return TargetName + " " + (SourcePath.Length == 0 ? "." : SourcePath);
        }
    }

    /// <summary>
    /// "Target Source[, Converter=Name][, ConverterParameter=Value][, FallbackValue=Value][, Mode=TwoWay]
    /// [, CommandParameter=Value][; Target2 Source2...]". Values may be quoted ('x' or "x"), true/false,
    /// null or numbers; anything else is taken as text. A missing source means the data context itself.
    /// The source "CommandParameter(Command, Path)" (Tibet's combiner) runs Command with the value at Path.
    /// </summary>
    internal static class MvxBindingParser
    {
        public static List<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var part in Split(text, ';'))
            {
                var trimmed = part.Trim();
                if (trimmed.Length == 0)
                    continue;

                var space = 0;
                while (space < trimmed.Length && !char.IsWhiteSpace(trimmed[space]) && trimmed[space] != ',')
                    space++;

                var description = new MvxBindingDescription { TargetName = trimmed.Substring(0, space) };
                var clauses = Split(trimmed.Substring(space), ',');
                for (var i = 0; i < clauses.Count; i++)
                {
                    var clause = clauses[i].Trim();
                    var equals = TopLevelIndexOf(clause, '=');
                    if (equals < 0)
                    {
                        // Only the CommandParameter combiner is recognized here. Any other Tibet
                        // expression in the first clause, such as Format(...) or If(...), is kept
                        // whole as a plain source path, whereas MvvmCross evaluates such
                        // expressions as value combiners.
                        var combiner = Regex.Match(clause, @"^CommandParameter\((.+),(.+)\)$");
                        if (i == 0 && combiner.Success)
                        {
                            description.SourcePath = combiner.Groups[1].Value.Trim();
                            description.CommandParameterPath = combiner.Groups[2].Value.Trim();
                            description.Converter = new MvxCommandParameterValueConverter();
                        }
                        else if (i == 0)
                            description.SourcePath = clause == "." ? string.Empty : clause;
                        else
                            throw new FormatException("Cannot read '" + clause + "' in binding '" + trimmed + "'");

                        continue;
                    }

                    Apply(description, clause.Substring(0, equals).Trim(), clause.Substring(equals + 1).Trim(), trimmed);
                }

                result.Add(description);
            }

            return result;
        }

        private static void Apply(MvxBindingDescription description, string key, string value, string binding)
        {
            switch (key)
            {
                case "Path":
                    description.SourcePath = value == "." ? string.Empty : value;
                    break;
                case "Converter":
                    description.Converter = MvxValueConverterLookup.Find(value)
                        ?? throw new InvalidOperationException("No value converter named '" + value + "' (binding '" + binding + "')");
                    break;
                case "ConverterParameter":
                    description.ConverterParameter = ReadValue(value);
                    break;
                case "FallbackValue":
                    description.HasFallbackValue = true;
                    description.FallbackValue = ReadValue(value);
                    break;
                case "Mode":
                    description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true);
                    break;
                case "CommandParameter":
                    description.Converter = new MvxCommandParameterValueConverter();
                    description.ConverterParameter = ReadValue(value);
                    break;
                default:
                    throw new FormatException("Unknown clause '" + key + "' in binding '" + binding + "'");
            }
        }

        private static object ReadValue(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
                return Unescape(value.Substring(1, value.Length - 2));

            switch (value)
            {
                case "null":
                    return null;
                case "true":
                    return true;
                case "false":
                    return false;
            }

            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                return integer >= int.MinValue && integer <= int.MaxValue ? (object)(int)integer : integer;

            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return number;

            return value;
        }

        private static string Unescape(string text)
        {
            var builder = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                    i++;

                builder.Append(text[i]);
            }

            return builder.ToString();
        }

        private static int TopLevelIndexOf(string text, char wanted)
        {
            var depth = 0;
            char quote = '\0';
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0')
                {
                    if (c == '\\')
                        i++;
                    else if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '[' || c == '(')
                    depth++;
                else if (c == ']' || c == ')')
                    depth--;
                else if (c == wanted && depth == 0)
                    return i;
            }

            return -1;
        }

        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var rest = text;
            while (true)
            {
                var index = TopLevelIndexOf(rest, separator);
                if (index < 0)
                {
                    parts.Add(rest);
                    return parts;
                }

                parts.Add(rest.Substring(0, index));
                rest = rest.Substring(index + 1);
            }
        }
    }
}
