/*
 * Splits one command-line string into the executable path, the unquoted argument tokens and a list
 * of CommandLineOption objects. Parse strips the executable, then tokenizes the rest on spaces,
 * using FindEndQuote to keep quoted runs and doubled quotes together and ClearQuotes to unwrap
 * them. A token starting with the option sign opens a new option; any other token becomes a
 * parameter of the latest one, beginning with an unnamed option that is dropped if it gets none.
 * The lookup methods match names case-insensitively and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Devart.Shell
{
    public sealed class CommandLine
    {
        private char optionSign;
        private char attributeSign;
        private string commandLine;
        private string executablePath;
        /// <summary>
        /// While set, parsing stops at the first token beginning with '&gt;', so that token and
        /// everything after it are neither options nor arguments.
        /// </summary>
        private bool ignoreOutputRedirect = true;
        private List<string> arguments = new List<string>();
        private List<CommandLineOption> options = new List<CommandLineOption>();

        public CommandLine(char optionSign, char attributeSign)
        {
            this.optionSign = optionSign;
            this.attributeSign = attributeSign;
        }

        public CommandLine(char optionSign) : this (optionSign, '\0')
        {
        }

        public CommandLine() : this ('\0', '\0')
        {
        }

        public char OptionSign
        {
            get
            {
                return optionSign;
            }
        }

        public char AttributeSign
        {
            get
            {
                return attributeSign;
            }
        }

        /// <summary>
        /// Returns true on every path; Reset discards any earlier result, so one instance can parse
        /// several lines.
        /// </summary>
        public bool Parse(string commandLine)
        {
            Reset();
            options.Add(new CommandLineOption(string.Empty, optionSign, attributeSign));
            this.commandLine = commandLine;
            // A quoted executable ends after its closing quote, an unquoted one at the first
            // space; when neither is found, IndexOf gives -1, the +1 makes 0, and the check below
            // treats the whole line as the executable.
            int argumentStart = (commandLine.StartsWith("\"", StringComparison.OrdinalIgnoreCase) ? commandLine.IndexOf('"', 1) : commandLine.IndexOf(' ')) + 1;
            if (argumentStart <= 0)
            {
                argumentStart = commandLine.Length;
            }
            // Example: "\"C:\\a b\\x.exe\" /d" gives argumentStart 14 and path "C:\\a b\\x.exe".
            executablePath = commandLine.Substring(0, argumentStart).Trim('"').TrimEnd(' ');
            if (argumentStart >= 0)
            {
                while (argumentStart < commandLine.Length)
                {
                    for (; argumentStart < commandLine.Length && commandLine[argumentStart] == ' '; argumentStart++)
                    {
                    }
                    if (argumentStart >= commandLine.Length)
                    {
                        break;
                    }
                    int argumentEnd;
                    // Example: for "a""b" c from index 0, FindEndQuote returns 6, the token is
                    // "a""b" and ClearQuotes turns it into a"b.
                    if (commandLine[argumentStart] == '"')
                    {
                        argumentEnd = FindEndQuote(commandLine, argumentStart);
                    }
                    else
                    {
                        argumentEnd = commandLine.IndexOf(' ', argumentStart);
                        if (argumentEnd < 0)
                        {
                            argumentEnd = commandLine.Length;
                        }
                        else
                        {
                            // An unquoted token that opens a quote before its first space extends
                            // to that quote's close: for /d:"a b" x the space gives 5, the first
                            // search gives 4, the second gives 8, so the token is /d:"a b". The
                            // end moves only when a closing quote was found, not when the search
                            // ran to the end of the line.
                            int quoteEnd = FindEndQuote(commandLine, argumentStart);
                            if (quoteEnd < argumentEnd)
                            {
                                quoteEnd = FindEndQuote(commandLine, quoteEnd);
                                if (quoteEnd > argumentEnd && (quoteEnd != commandLine.Length || commandLine[quoteEnd - 1] == '"'))
                                {
                                    argumentEnd = quoteEnd;
                                }
                            }
                        }
                    }

                    string argument = ClearQuotes(commandLine.Substring(argumentStart, argumentEnd - argumentStart));
                    // A token that unquotes to nothing, such as "", is recorded neither as
                    // argument nor as parameter.
                    if (string.IsNullOrEmpty(argument))
                    {
                        argumentStart = argumentEnd + 1;
                    }
                    else
                    {
                        if (ignoreOutputRedirect && argument[0] == '>')
                        {
                            break;
                        }
                        if (argument[0] == optionSign)
                        {
                            this.options.Add(new CommandLineOption(argument.Substring(1), optionSign, attributeSign));
                        }
                        else
                        {
                            this.options[this.options.Count - 1].AddParameter(argument);
                        }
                        argumentStart = argumentEnd;
                        this.arguments.Add(argument);
                    }
                }
            }
            // The unnamed option survives only if bare tokens came before the first option, so
            // Options[0] may be a named option.
            if (options[0].ParametersCount == 0)
            {
                options.RemoveAt(0);
            }
            return true;
        }

        public void Reset()
        {
            commandLine = string.Empty;
            executablePath = string.Empty;
            arguments.Clear();
            options.Clear();
        }

        public string Text
        {
            get
            {
                return commandLine;
            }
        }

        public string ExecutablePath
        {
            get
            {
                return executablePath;
            }
        }

        /// <summary>
        /// Tokens are joined after their quotes were removed, so "a b" comes back as a b and the
        /// line may not reparse to the same tokens.
        /// </summary>
        public string ArgumentLine
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string argument in arguments)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    sb.Append(argument);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Both this and Options return the internal lists themselves, so a caller's changes affect
        /// this instance.
        /// </summary>
        public IList<string> Arguments
        {
            get
            {
                return arguments;
            }
        }

        public IList<CommandLineOption> Options
        {
            get
            {
                return options;
            }
        }

        public bool HasOption(string optionName)
        {
            foreach (CommandLineOption option in options)
            {
                if (string.Compare(option.Name, optionName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null both for an absent option and for one written without an attribute sign.
        /// </summary>
        public string GetOptionAtribute(string optionName)
        {
            foreach (CommandLineOption option in options)
            {
                if (string.Compare(option.Name, optionName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return option.Attribute;
                }
            }
            return null;
        }

        /// <summary>
        /// An option without parameters yields a null list, just as an absent option does.
        /// </summary>
        public IList<string> GetOptionParameters(string optionName)
        {
            foreach (CommandLineOption option in options)
            {
                if (string.Compare(option.Name, optionName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return option.Parameters;
                }
            }

            return null;
        }

        /// <summary>
        /// Unwraps only a token that both starts and ends with a quote, then collapses doubled
        /// quotes: "say ""hi""" becomes say "hi". Anything else comes back unchanged, such as
        /// /d:"x".
        /// </summary>
        public static string ClearQuotes(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                return argument;
            }
            if (argument[0] != '"')
            {
                return argument;
            }
            if (argument[argument.Length - 1] != '"')
            {
                return argument;
            }
            if (argument.Length == 2)
            {
                return string.Empty;
            }
            StringBuilder result = new StringBuilder(argument);
            // The first Remove runs before the second call's argument is read, so result.Length
            // already excludes the opening quote and the last character is the one removed.
            result.Remove(0, 1).Remove(result.Length - 1, 1);
            result.Replace("\"\"", "\"");
            return result.ToString();
        }

        /// <summary>
        /// Produces text that ClearQuotes turns back into the input: a value with no space or quote
        /// passes through, otherwise quotes are doubled and the whole is wrapped, so a"b c becomes
        /// "a""b c". Empty input throws.
        /// </summary>
        public static string AddQuotes(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                throw new ArgumentException("argument");
            }
            if (argument.IndexOf(' ') < 0 && argument.IndexOf('"') < 0)
            {
                return argument;
            }
            StringBuilder result = new StringBuilder(argument, argument.Length + 10);
            result.Replace("\"", "\"\"");
            result.Insert(0, '"').Append('"');
            return result.ToString();
        }

        /// <summary>
        /// Returns the index just past the quote that closes a run after startIndex, skipping
        /// doubled quotes, or the line length when no quote follows; it returns -1 when startIndex
        /// is negative or at or past the last character.
        /// </summary>
        private static int FindEndQuote(string commandLine, int startIndex)
        {
            if (string.IsNullOrEmpty(commandLine) || startIndex < 0 || startIndex > commandLine.Length - 2)
            {
                return -1;
            }
            do
            {
                startIndex = commandLine.IndexOf('"', startIndex + 1);
                if (startIndex < 0)
                {
                    startIndex = commandLine.Length;
                    break;
                }
                startIndex++;
            }
            while (startIndex != commandLine.Length && commandLine[startIndex] == '"');
            return startIndex;
        }
    }
}
