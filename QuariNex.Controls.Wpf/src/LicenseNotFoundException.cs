/*
 * Internal, serializable exception for a missing license, offering the standard exception
 * constructors; the protected one restores the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// No License Exception.
    /// </summary>
    [Serializable]
    class LicenseNotFoundException : System.Exception
    {
        public LicenseNotFoundException()
            : base()
        { }

        public LicenseNotFoundException(System.String message)
            : base(message)
        { }

        /// <summary>
        /// Needed alongside [Serializable] so the exception can be deserialized.
        /// </summary>
        protected LicenseNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public LicenseNotFoundException(System.String message, System.Exception innerException)
            : base(message, innerException)
        { }
    }


}
