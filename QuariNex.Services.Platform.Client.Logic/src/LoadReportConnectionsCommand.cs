/*
 * Loads the report connections returned by the platform service and exposes them in Values as
 * ReportConnectionModel objects, each wrapping a ReportConnectionBP built from one returned data
 * item.
 */
using System;
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
	public class LoadReportConnectionsCommand :BusinessCommandBase
	{
		public IList<IReportConnection> Values { get; private set; }

		public override bool Execute()
		{
			try
			{
				var proxy = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");
				var result = proxy.LoadReportConnections(new DefaultRequest());
				// When the response or its list is null, Values is left as it was, which is null
				// on a fresh command.
				if (result != null && result.Values != null)
				{
					Values = new List<IReportConnection>();
					foreach (var dataItem in result.Values)
					{
						Values.Add(new ReportConnectionModel(new ReportConnectionBP(dataItem)));
					}
				}
			}
			catch (Exception ex)
			{
				// Logged before rethrowing, so the caller still receives the original exception.
				Logger.Write(ex.Message, Logger.Category.General, Logger.Severity.Error);
				throw;
			}

			return true;
	    }
	}
}
