/*
 * Event payload sent through the navigator service. Type names the event, and Item and Parent
 * carry two strings about it. Because all three members are required data members, deserializing a
 * message that lacks any of them fails.
 */
using System;
using System.Runtime.Serialization;

namespace QuariNex.Services.Navigator.ServiceDomain
{
	[DataContract]
	public sealed class NavigatorEventArgs : EventArgs
	{
		/// <summary>
		/// Data contracts send this enum by member name, so renaming or removing a member breaks
		/// peers that still use the old name.
		/// </summary>
		public enum EventType
		{
			ChildAdded,
			ChildRemoved,
			CacheRemoved,
			Refresh,
			WindowListChanged,
			WindowRemoved,
			CloseDesktop,
			ActivateDesktop,
			IDChanged,
			ApplicationError,
			AccessRightsChanged,
			Select,
			Changed,
			NewVersion,
			LaunchDomainWindow,
			GridSizeChanged,
			MonitorChanged,
			// The names the navigator panel (Services.Navigator.Wpf) listens for and publishes.
			WindowOpening,
			WindowClosed,
			ITEMADDED,
			ITEMCLONED,
			ITEMDELETED,
			REFRESH_COLUMNS,
			ITEM_EXTENDED_DATA_UPDATED,
			IDCHANGED,
			LANGUAGE_CHANGED,
			GET_CONTEXT,
			DesktopGridSizeChanged
		}

		[DataMember(IsRequired=true)]
		public EventType Type { get; set; }
		[DataMember(IsRequired = true)]
		public string Item { get; set; }
		[DataMember(IsRequired = true)]
		public string Parent { get; set; }
	}
}
