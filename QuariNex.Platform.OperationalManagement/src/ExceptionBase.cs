namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;
    using QuariNex.Platform.OperationalManagement;

    /// <summary>
    /// This is the base type for all exceptions, including appliacation/domain exceptions. 
    /// It is an abstract type to prevent any other assembly from throwing and not catching it. 
    /// This gives development teams considerably better control over how errors are handled in the application.
    /// </summary>
    public abstract class ExceptionBase : Exception, ISerializable
    {
        public ExceptionBase() { }

        /// <summary>
        /// Constructor requiring a single parameter.
        /// </summary>
        /// <param name="exception">the exception to be wrapped.</param>
        public ExceptionBase(ExceptionBase exception)
            : base(exception.Message, exception)
        {
            this.ErrorCode = exception.ErrorCode;
            this.ErrorDetail = exception.ErrorDetail;
            this.ErrorMessage = exception.Message;
        }

        /// <summary>
        /// Constructor requiring a single parameter.
        /// </summary>
        /// <param name="exception">the exception to be wrapped.</param>
        public ExceptionBase(string message, Exception exception)
            : base(message, exception)
        {
            ExceptionBase exceptionBase = exception as ExceptionBase;
            if (exceptionBase != null)
            {
                this.ErrorCode = exceptionBase.ErrorCode;
                this.ErrorMessage = exceptionBase.ErrorMessage;
                this.ErrorDetail = exceptionBase.ErrorDetail;
            }
            else
            {
                this.ErrorMessage = message;
            }
        }

        /// <summary>
        /// The unique key associated with the exception message.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// The exception message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Additional data provided for trouble shooting.
        /// </summary>
        public string ErrorDetail { get; set; }

        /// <summary>
        /// Retrieve the error origin
        /// </summary>
        public byte ErrorOrigin
        {
            get { return (byte)(this.ErrorCode >> 24); }
            set { this.ErrorCode = (this.ErrorCode & 0x00FFFFFF) | (value << 24); }
        }

        /// <summary>
        /// Retrieve the error value
        /// </summary>
        public int ErrorValue
        {
            get { return this.ErrorCode & 0x00FFFFFF; }
            set { this.ErrorCode = (this.ErrorCode & unchecked((int)0xFF000000)) | value; }
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ExceptionBase(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            this.ErrorCode = info.GetInt32("ErrorCode");
            this.ErrorMessage = info.GetString("ErrorMessage");
            this.ErrorDetail = info.GetString("ErrorDetail");
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("ErrorCode", this.ErrorCode);
            info.AddValue("ErrorMessage", this.ErrorMessage);
            info.AddValue("ErrorDetail", this.ErrorDetail);
        }
    }
}
