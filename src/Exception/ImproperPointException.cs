/*
 * Raised by Pattern when the card points don't form a pair or a tractor.
 */
using System;

namespace Rules2.Exception
{
    public class ImproperPointException : System.Exception
    {
        public ImproperPointException(string message)
            : base(message)
        {
        }
    }
}
