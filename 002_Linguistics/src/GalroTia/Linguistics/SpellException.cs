/*
 * Exception for spell-check errors, built either from managed text or from native C strings.
 */
using System;

namespace GalroTia.Linguistics
{
    public class SpellException : Exception
    {
        public SpellException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SpellException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// File and line are ignored; the message is decoded as UTF-8, and a null message gives
        /// "&lt;NULL&gt;".
        /// </summary>
        public unsafe SpellException(sbyte* file, int line, sbyte* message)
            : base(NativeHelpers.ConvertUTF8(message, bEncode: true))
        {
        }
    }
}
