/*
 * Creates the server or client email service by loading a named assembly with reflection and
 * instantiating a type from it through its parameterless constructor. Neither implementation is
 * referenced at compile time.
 */
using System;
using System.IO;
using System.Reflection;

using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Common
{
	public enum EmailType
	{
		Server,
		Client
	}

    public static class EmailServiceFactory
    {
		public static IEmailService CreateEmailService(EmailType emailType)
		{
			IEmailService emailService = null;
			switch(emailType)
			{
				case EmailType.Server:
					emailService = CreateClassFromTypeFromAssembly<IEmailService>(
						"QuariNex.Services.Platform.BusinessComponents",
						"QuariNex.Services.Platform.BusinessComponents.EmailService.EmailService");
					break;
				case EmailType.Client:
					emailService = CreateClassFromTypeFromAssembly<IEmailService>(
						"QuariNex.Services.Platform.Client.Logic",
						"QuariNex.Services.Platform.Client.Logic.EmailService.EmailService");
					break;
			}
			// Stays null for an EmailType value outside the two cases.
			return emailService;
		} 

		/// <summary>
		/// Assembly.Load throws if the assembly cannot be found. A missing type raises
		/// TypeLoadException, and the cast throws if the created object is not a T.
		/// </summary>
		public static T CreateClassFromTypeFromAssembly<T>(
			string assemblyname, string typeName)
		{
			Assembly assembly = Assembly.Load(assemblyname);

			Type TempType;

			if (assembly != null)
				TempType = assembly.GetType(typeName);
			else
				throw new FileNotFoundException("LoadTypeFromAssembly assembly not found");

			if (TempType != null)
			{
				T theType = default(T);

				theType = (T)Activator.CreateInstance(TempType);

				return theType;
			}
			else
				throw new TypeLoadException("LoadTypeFromAssembly type in assembly not found");
		} 
    }
}
