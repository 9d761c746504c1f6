/*
 * One exception of an error chain as the error dialog lists it: its level in the chain (0 for the
 * outermost), type name, message and stack trace.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    internal class CalbetoErrDialogExceptionData
    {
        public CalbetoErrDialogExceptionData(Exception exception, int level)
        {
            Exception = exception;
            Level = level;
        }

        public Exception Exception { get; private set; }
        public int Level { get; private set; }
        public string TypeName { get { return Exception.GetType().FullName; } }
        public string Message { get { return Exception.Message; } }
        public string StackTrace { get { return Exception.StackTrace; } }
    }
}
