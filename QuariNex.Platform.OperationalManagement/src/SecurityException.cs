namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This the exception to be thrown when a security related error occurred.
    /// </summary>
    [Serializable]
    public sealed class SecurityException : ExceptionBase
    {
        /// <summary>
        /// Constructor requiring no parameters. This constructor will not set the either the system message, the user message, or the error code property.
        /// </summary>
        public SecurityException() { }

        /// <summary>
        /// Constructor requiring a single parameter.
        /// </summary>
        /// <param name="message">The message to be set to System Message. This message may be revealed directly to the user and will be logged, hence care must be taken not to include any sensitive or security related information.</param>
        public SecurityException(String message)
            : base(message, null) { }

        /// <summary>
        /// Constructor requiring a two parameters.
        /// </summary>
        /// <param name="message">The message to be set to System Message. This message may be revealed directly to the user and will be logged, hence care must be taken not to include any sensitive or security related information.</param>
        /// <param name="exception">the inner exception to be wrapped.</param>
        public SecurityException(String message, Exception exception)
            : base(message, exception) { }

        /// <summary>
        /// Serialization Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public SecurityException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
