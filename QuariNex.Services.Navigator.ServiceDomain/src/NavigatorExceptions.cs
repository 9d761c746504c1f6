/*
 * Two sealed exception types carry failure details: NavigatorException wraps a WCF ExceptionDetail
 * or a plain message, and DataProviderException adds a detail string and an integer error code to
 * its message.
 */
using System;
using System.ServiceModel;

namespace QuariNex.Services.Navigator.ServiceDomain
{
	public sealed class NavigatorException : ApplicationException
	{
		public NavigatorException(ExceptionDetail detail) : base(detail.Message)
		{
			this.Detail = detail;
		}
		public NavigatorException(string message) : base(message)
		{
		}

		public NavigatorException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Only the ExceptionDetail constructor sets this; the other two constructors leave it
		/// null.
		/// </summary>
		public ExceptionDetail Detail { get; private set; }
	}

	public sealed class DataProviderException : ApplicationException
	{
		public DataProviderException(string message, string detail, int error) : base(message)
		{
			this.Detail = detail;
			this.Error = error;
		}

		public string Detail { get; private set; }
		public int Error { get; private set; }
	} 
}
