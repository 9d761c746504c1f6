namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This is the exception to be thrown when business rules are not adhered to.
    /// </summary>
    [Serializable]
    public class ValidationException : ExceptionBase
    {
        /// <summary>
        /// Serialization Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context){}

        /// <summary>
        /// Constructor requiring no parameters. This constructor will not set the user message.
        /// </summary>
        public ValidationException() {}

        /// <summary>
        /// Constructor requiring a single parameter.
        /// </summary>
        /// <param name="message">The message to be set to User Message. This message must be friendly and readily presentable to the user. It cannot be too technical in nature.</param>
        public ValidationException(string message)
            : base(message, null) {}

        /// <summary>
        /// Constructor requiring a two parameters.
        /// </summary>
        /// <param name="message">The message to be set to User Message. This message must be friendly and readily presentable to the user. It cannot be too technical in nature.</param>
        /// <param name="exception">the exception to be wrapped.</param>
        public ValidationException(string message, Exception exception)
            : base(message, exception) {}

    }
}
