/*
 * Groups the tool's exception types as nested sealed classes, referenced as
 * CustomException.CommandFailureException and so on. The outer class carries no state. Each nested
 * type only passes its message, and its inner exception where one is given, on to Exception.
 */
using System;

namespace ICPSCMDUtil
{
    public class CustomException
    {
        public CustomException()
        {
        }

        /// <summary>
        /// Wraps any failure while serializing access point or interface lists, keeping the
        /// original error as the inner exception.
        /// </summary>
        public sealed class CommandFailureException : Exception
        {
            public CommandFailureException(string message, Exception innerException) : base(message, innerException)
            {
            }

            public CommandFailureException(string message) : base(message)
            {
            }
        }

        public sealed class InvalidArgumentException : Exception
        {
            public InvalidArgumentException(string message) : base(message)
            {
            }
        }

        public sealed class InvalidCommandException : Exception
        {
            /// <summary>
            /// The parameterless form passes an empty message.
            /// </summary>
            public InvalidCommandException() : base("")
            {
            }

            public InvalidCommandException(string message) : base(message)
            {
            }
        }

        public sealed class InvalidInputSyntaxException : Exception
        {
            public InvalidInputSyntaxException(string message) : base(message)
            {
            }
        }

        public sealed class NoArgumentException : Exception
        {
            /// <summary>
            /// Carries an empty message, so only its type tells the condition.
            /// </summary>
            public NoArgumentException() : base("")
            {
            }
        }

        public sealed class NoServiceException : Exception
        {
            public NoServiceException(string message) : base(message)
            {
            }
        }

        public sealed class InputValidationException : Exception
        {
            public InputValidationException(string message, Exception innerException) : base(message, innerException)
            {
            }
        }

        public sealed class ReadRegistryException : Exception
        {
            public ReadRegistryException(string message) : base(message)
            {
            }
        }
    }
}
