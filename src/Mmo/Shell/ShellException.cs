/*
 * Exception type for lexing failures, such as an unterminated quote or a read past the end of
 * input.
 */
using System;

namespace Mmo.Shell
{
    public class ShellException : System.Exception
    {
        public ShellException()
        {
        }

        public ShellException(string message)
            : base(message)
        {
        }

        public ShellException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
