// Stand-in for the Intel AppUp SDK (com.intel.adp): the AppUp licence service is not there, so authorizing an application fails as with the service unreachable.
using System;

namespace com.intel.adp
{
    public class AdpApplicationId
    {
        public AdpApplicationId(uint id1, uint id2, uint id3, uint id4)
        {
        }
    }

    public class AdpApplication
    {
        public AdpApplication(AdpApplicationId id, bool debugMode)
        {
            throw new AdpErrorException("The AppUp licence service could not be reached; the application is not authorized.");
        }
    }

    public class AdpException : Exception
    {
        public AdpException(string message) : base(message)
        {
        }
    }

    public class AdpErrorException : AdpException
    {
        public AdpErrorException(string message) : base(message)
        {
        }
    }

    public class AdpWarningException : AdpException
    {
        public AdpWarningException(string message) : base(message)
        {
        }
    }
}
