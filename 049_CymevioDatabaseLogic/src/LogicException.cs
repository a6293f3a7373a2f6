/*
 * Exception type for this layer. It can only be built without a message or an inner exception.
 */
using System;

namespace Cymevio.Database.Logic
{
    public class LogicException:Exception
    {
        public LogicException() { }
    }
}
