/*
 * Holds an application identifier for IApplicationIdProvider consumers, taken either as a given
 * string or from a Guid written in "N" format: 32 hex digits without hyphens or braces.
 */
using System;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Common
{
	public class ApplicationIdProvider : IApplicationIdProvider
	{
        public ApplicationIdProvider(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public ApplicationIdProvider(Guid applicationId)
        {
            ApplicationId = applicationId.ToString("N");
        }
    
		#region IApplicationIdProvider Member
        public string ApplicationId
        {
            get;
            set;
        } 
		#endregion
	}
}
