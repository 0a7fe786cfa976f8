using System;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Thrown by WebSecurity.CheckForInvalidPassword when a password breaks the password policy;
    /// Message lists every rule it broke.
    /// </summary>
    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException(string Message) : base(Message) { }
    }
}
