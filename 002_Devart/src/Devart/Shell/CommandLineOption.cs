/*
 * Holds one parsed option: its name, an optional attribute and the parameters that followed it.
 * The constructor splits the text after the option sign at the first attribute sign, so d:C:\x
 * gives Name d and Attribute C:\x, and GetArgumentsLine rebuilds the option text with AddQuotes.
 */
using System.Collections.Generic;
using System.Text;

namespace Devart.Shell
{
    public sealed class CommandLineOption
    {
        public string Name;
        public List<string> Parameters;
        public string Attribute;

        private char optionSign;
        private char attributeSign;

        public CommandLineOption(string name, char optionSign, char attributeSign)
        {
            this.optionSign = optionSign;
            this.attributeSign = attributeSign;
            ParseOptionName(name);
        }

        /// <summary>
        /// Parameters stays null until the first AddParameter, so this reports 0 in that case.
        /// </summary>
        public int ParametersCount
        {
            get
            {
                if (Parameters != null)
                {
                    return Parameters.Count;
                }
                return 0;
            }
        }

        public void AddParameter(string parameter)
        {
            if (Parameters == null)
            {
                Parameters = new List<string>();
            }
            Parameters.Add(parameter);
        }

        public string GetArgumentsLine()
        {
            StringBuilder sb = new StringBuilder();
            // A char plus a string concatenates, so with signs / and :, Name f and Attribute a
            // b.dll give /f:"a b.dll".
            sb.Append(optionSign + Name);
            if (!string.IsNullOrEmpty(Attribute))
            {
                sb.Append(attributeSign + CommandLine.AddQuotes(Attribute));
            }
            if (ParametersCount > 0)
            {
                foreach (string parameter in Parameters)
                {
                    sb.Append(" ").Append(CommandLine.AddQuotes(parameter));
                }
            }
            return sb.ToString();
        }

        private void ParseOptionName(string optionName)
        {
            int index = optionName.IndexOf(this.attributeSign);
            if (index != -1)
            {
                Name = optionName.Substring(0, index);
                // The attribute is unquoted, so d:"a b" stores a b.
                Attribute = CommandLine.ClearQuotes(optionName.Substring(index + 1, optionName.Length - index - 1));
            }
            else
            {
                Name = optionName;
            }
        }
    }
}
