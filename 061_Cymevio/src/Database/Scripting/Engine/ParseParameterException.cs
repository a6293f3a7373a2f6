/*
 * Exception carrying a GenaratorErrorCode beside its message, optionally wrapping an inner
 * exception; the code can be set only through the constructors because its setter is private.
 */
using System;

namespace Cymevio.Database.Scripting.Engine
{
    using System;

    internal class ParseParameterException : Exception
    {
        public ParseParameterException(string message, GenaratorErrorCode errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public ParseParameterException(string message, GenaratorErrorCode errorCode, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public GenaratorErrorCode ErrorCode { get; private set; }
    }
}
