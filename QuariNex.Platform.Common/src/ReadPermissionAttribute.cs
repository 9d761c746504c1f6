/*
 * Declarative security attribute, repeatable on classes and methods and not inherited, that fixes
 * the required permission to Read; the given SecurityAction goes to the base attribute.
 */
using System;
using System.Security;
using System.Security.Permissions;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Common
{
	/// <summary>
	/// Class to check if the calling code has read permission
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
	sealed public class ReadPermissionAttribute : PermissionBaseAttribute
	{
		public ReadPermissionAttribute(SecurityAction action)
			: base(action)
		{
			this.Permission = Permissions.Read;           
		}
	}
}
