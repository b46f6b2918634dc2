/*
 * Defines three exception types, each a plain subclass of Exception that passes its message to the
 * base constructor and carries no data of its own.
 */
using System;

namespace BRARERIX.Service.Security.PWDTK_DOTNET451
{
    public class SaltTooShortException : Exception
    {
        public SaltTooShortException(string message)
            : base(message)
        { }
    }

    public class PasswordPolicyException : Exception
    {
        public PasswordPolicyException(string message)
            : base(message)
        { }
    }

    public class PasswordTooLongException : Exception
    {
        public PasswordTooLongException(string message)
            : base(message)
        { }
    }
}
