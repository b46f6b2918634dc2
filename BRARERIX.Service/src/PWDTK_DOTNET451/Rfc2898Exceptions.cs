/*
 * Two exception types with fixed messages: one for an iteration count below 1000 and one for a
 * salt shorter than 8 bytes. Neither takes any arguments.
 */
using System;
using System.Security.Cryptography;

namespace PWDTK_DOTNET451
{
    public class IterationsLessThanRecommended : System.Exception
    {
        public IterationsLessThanRecommended()
            : base("Iteration count is less than the 1000 recommended in Rfc2898")
        { }
    }

    public class SaltLessThanRecommended : System.Exception
    {
        public SaltLessThanRecommended()
            : base("Salt is less than the 8 byte size recommended in Rfc2898")
        { }
    }
}
