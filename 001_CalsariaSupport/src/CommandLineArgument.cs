using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Calsaria.Support
{
    /// <summary>
    /// Handles a command line argument. Compiles the command line every time a new argument is added, but the HasMatches property can be used to determine if a certain is there.
    /// </summary>
    public class CommandLineArgument
    {
        private string[] _commandLineArguments;
        private string _parameter, _description;
        private Regex _regex;
        protected List<Match> _matches;

        /// <summary>
        /// Only subclasses construct this and supply the pattern. Matching happens once, here.
        /// GetCommandLineArgs includes the program file name as its first element, so a loose
        /// pattern can match that as well.
        /// </summary>
        protected CommandLineArgument(string parameter, string description, string regexMatchString)
        {
            // Initialize variables
            _commandLineArguments = Environment.GetCommandLineArgs();
            _parameter = parameter;
            _description = description;
            _regex = new Regex(regexMatchString, RegexOptions.Compiled);

            // Compile the argument(s)
            _matches = new List<Match>();
            // Every matching argument is kept, so a switch given twice gives MatchCount 2.
            foreach (string arg in _commandLineArguments)
            {
                Match match = _regex.Match(arg);
                if (match.Success)
                {
                    _matches.Add(match);
                }
            }

        }

        public bool HasMatches => _matches.Count > 0;
        public int MatchCount => _matches.Count;

        /// <summary>
        /// Prints parameter and description to the console
        /// </summary>
        public void PrintInfo()
        {
            Console.Write(_parameter);
            // Pads with spaces up to DescriptionPrintOffset. A parameter that long or longer gets
            // no padding.
            for (int i = _parameter.Length; i < DescriptionPrintOffset; i++) Console.Write(' ');
            Console.WriteLine(_description);
        }

        /// <summary>
        /// Shared by all instances, so changing it affects every PrintInfo call.
        /// </summary>
        private static int _descriptionPrintOffset = 20;
        public static int DescriptionPrintOffset
        {
            get => _descriptionPrintOffset;
            set => _descriptionPrintOffset = value;
        }

    }

}
