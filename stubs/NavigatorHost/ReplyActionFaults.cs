/*
 * STAND-IN helper of the navigator host: sends each fault under the operation's reply action,
 * because Mono's duplex client hands a fault to the waiting call only when its action is that of
 * a reply (otherwise the call waits until it times out).
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace NavigatorHost
{
	public class ReplyActionFaults : IServiceBehavior, IErrorHandler
	{
		public bool HandleError(Exception error)
		{
			return false;
		}

		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			if (OperationContext.Current == null)
			{
				return;
			}
			FaultException<ExceptionDetail> fe = error as FaultException<ExceptionDetail>
				?? new FaultException<ExceptionDetail>(new ExceptionDetail(error), error.Message);
			string action = OperationContext.Current.IncomingMessageHeaders.Action + "Response";
			fault = Message.CreateMessage(version, fe.CreateMessageFault(), action);
		}

		public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
		{
			foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
			{
				dispatcher.ErrorHandlers.Add(this);
			}
		}

		public void Validate(ServiceDescription description, ServiceHostBase host)
		{
		}
	}
}
