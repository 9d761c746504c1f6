namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This the exception to be thrown when an error occurred at the Service Layer.
    /// </summary>
    [Serializable]
    public sealed class ServiceLayerException : ExceptionBase
    {
        /// <summary>
        /// Constructor requiring no parameters. This constructor will not set the either the system message, the user message, or the error code property.
        /// </summary>
        public ServiceLayerException() { }

        /// <summary>
        /// Constructor requiring a single parameter.
        /// </summary>
        /// <param name="message">The message to be set to System Message. This message may be revealed directly to the user and will be logged, hence care must be taken not to include any sensitive or security related information.</param>
        public ServiceLayerException(String message)
            : this(message, null) { }

        /// <summary>
        /// Constructor requiring a two parameters.
        /// </summary>
        /// <param name="message">The message to be set to System Message. This message may be revealed directly to the user and will be logged, hence care must be taken not to include any sensitive or security related information.</param>
        /// <param name="exception">the inner exception to be wrapped.</param>
        public ServiceLayerException(String message, Exception exception)
            : base(message, exception) { }

        /// <summary>
        /// Serialization Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ServiceLayerException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
