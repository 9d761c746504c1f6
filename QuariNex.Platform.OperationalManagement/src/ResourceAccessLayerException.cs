/*
 * Sealed, serializable exception for resource access failures, derived from ExceptionBase. Its
 * constructors forward to the base, and the message-only one passes a null inner exception.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;
    
    [Serializable]
    public sealed class ResourceAccessLayerException : ExceptionBase
    {
        #region Constructors

        public ResourceAccessLayerException() : base()
        {
        }

        public ResourceAccessLayerException(string message) : this(message, null)
        {
        }
		
		public ResourceAccessLayerException(string message, Exception exception) : base(message, exception)
        {
        }

        /// <summary>
        /// Wraps a caught exception with a fixed message and ResourceFatalError; the other
        /// constructors do not set ErrorCode.
        /// </summary>
        public ResourceAccessLayerException(Exception exception) : base("Resource Access Layer Exception", exception)
        {
            ErrorCode = (int)ExceptionErrorCodes.ResourceFatalError;
        }

        public ResourceAccessLayerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
