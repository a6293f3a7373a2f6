using System;


namespace Cymevio.Database.Logic
{

    /// <summary>
    /// Class for logic exceptions.
    /// </summary>
    public class LogicException : Exception
    {

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LogicException()
        {
        }

    }

}
