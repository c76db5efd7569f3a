using System;

namespace IniParser
{
    /// <summary>
    /// Exception thrown when a error ocurs while converting the data to ini file format.
    /// </summary>
    public class ParsingException : Exception
    {
        /// <summary>
        /// Default CTOR.
        /// </summary>
        public ParsingException() {}

        /// <summary>
        /// Takes the exception msg as parameter.
        /// </summary>
        /// <param name="msg">Exception msg.</param>
        public ParsingException(string msg) : base(msg) {}

        /// <summary>
        /// Takes the exception msg of an inner exception as parameter.
        /// </summary>
        /// <param name="msg">Exception class.</param>
        /// <param name="innerException">Inner exception.</param>
        public ParsingException(string msg, Exception innerException)
            : base(msg, innerException) {}
    }
}
