/*
 * Declares a usage exception with the standard constructor set, plus a subclass that carries a
 * list of option strings in place of a message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Devart.Shell
{
    [Serializable]
    public class CommandLineUsageException : Exception
    {
        public CommandLineUsageException()
        {
        }

        public CommandLineUsageException(string message)
            : base(message)
        {
        }

        public CommandLineUsageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Runtime serialization calls this to rebuild the exception from stored data, as
        /// [Serializable] types require.
        /// </summary>
        private CommandLineUsageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    public class CommandLineOptionHelpException : CommandLineUsageException
    {
        private IList<string> options;

        /// <summary>
        /// The message is empty and the list is stored by reference, not copied.
        /// </summary>
        public CommandLineOptionHelpException(IList<string> options)
            : base(string.Empty, null)
        {
            this.options = options;
        }

        public IList<string> Options
        {
            get
            { 
                return options;
            }
        }
    }
}
