/*
 * Raised by Pattern and Patterns when the cards differ in effective Shape.
 */
using System;

namespace Rules2.Exception
{
    public class ImproperShapeException : System.Exception
    {
        public ImproperShapeException(string message)
            : base(message)
        {
        }
    }
}
