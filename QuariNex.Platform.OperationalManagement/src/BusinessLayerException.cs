/*
 * Sealed, serializable exception for business-layer failures; every constructor only forwards to
 * ExceptionBase, and the message-only one passes a null inner exception.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Runtime.Serialization;
    
    [Serializable]
    public sealed class BusinessLayerException : ExceptionBase
    {
        #region Constructors

        /// <summary>
        /// Deserialization constructor that goes with [Serializable], so the exception can be
        /// rebuilt from serialized data.
        /// </summary>
        public BusinessLayerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public BusinessLayerException() : base()
        {
        }

        public BusinessLayerException(string message) : this(message, null)
        {
        }

        public BusinessLayerException(string message, Exception exception) : base(message, exception)
        {
        }

        #endregion
    }
}
