/*
 * Data contracts for the navigator's WCF operations: one request and response pair per operation,
 * plus the item, window, menu, icon, image and access-right records those pairs carry. Only
 * properties marked [DataMember] are serialized, so computed flags such as MenuItemData.Disabled
 * and unmarked properties such as LoadItemRequest.Reload stay in the process that set them.
 * ChildData and WindowData nest other contracts, and their copy constructors produce a second
 * object that still shares those nested references.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace QuariNex.Services.Navigator.ServiceDomain
{
	/// <summary>
	/// The XML payload travels as raw bytes next to a hash string; these classes neither compute
	/// nor check that hash, so any check depends on the code that fills or reads it.
	/// </summary>
	[DataContract]
	public class XmlMessageRequest
	{
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public String Operation { get; set; }
		[DataMember]
		public byte[] XmlData { get; set; }
		[DataMember]
		public string XmlDataHash { get; set; }
	}

	[DataContract]
	public class XmlMessageResponse
	{
		[DataMember]
		public byte[] XmlData { get; set; }
		[DataMember]
		public string XmlDataHash { get; set; }
	}

	[DataContract]
	public class ImageData
	{
		/// <summary>
		/// Enums without a [DataContract] attribute are serialized by member name, so renaming a
		/// member here changes the wire format for both ends.
		/// </summary>
		public enum ImageFormat
		{
			Png,
			Icon,
			Bmp
		}

		[DataMember]
		public ImageFormat Format { get; set; }
		[DataMember]
		public byte[] Data { get; set; }
	}

	[DataContract]
	public class GroupData
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Tooltip { get; set; }
		[DataMember]
		public string Module { get; set; }
	}

	[DataContract]
	public class IconData
	{
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string Key { get; set; }
		[DataMember]
		public string ID { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string Icon16 { get; set; }
		[DataMember]
		public string Icon32 { get; set; }
		[DataMember]
		public string FrameUrl { get; set; }
	}

	[DataContract]
	public class ChildData
	{
		/// <summary>
		/// This is declared explicitly because the copy constructor below would otherwise remove
		/// the implicit parameterless constructor that new ChildData() needs.
		/// </summary>
		public ChildData()
		{
		}

		/// <summary>
		/// Copies field by field, and arrays and nested contracts (Children, Image1, Image2, Group,
		/// IconInformation) are assigned by reference, so changing an element of the copy's
		/// Children also changes the source's. A null source throws NullReferenceException.
		/// </summary>
		public ChildData(ChildData source)
		{
			this.Url = source.Url;
			this.ParentUrl = source.ParentUrl;
			this.Name = source.Name;
			this.Tooltip = source.Tooltip;
			this.Class = source.Class;
			this.Key = source.Key;
			this.Path = source.Path;
			this.ObjPath = source.ObjPath;
			this.Description = source.Description;
			this.HasChildren = source.HasChildren;
			this.Children = source.Children;
			this.Access = source.Access;
			this.Image1 = source.Image1;
			this.Image2 = source.Image2;
			this.Group = source.Group;
			this.IconInformation = source.IconInformation;
			this.ParentProjectUrl = source.ParentProjectUrl;
			this.PrimaryKey = source.PrimaryKey;
			this.Hidden = source.Hidden;
		}

		/// <summary>
		/// Full is 0, so a ChildData that is created without setting Access reads as Full.
		/// </summary>
		public enum AccessRight
		{
			Full,
			Write,
			Read,
			Denied
		}

		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public string ParentUrl { get; set; }
		[DataMember]
		public string ParentProjectUrl { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Tooltip { get; set; }
		[DataMember]
		public string ObjPath { get; set; }
		[DataMember]
		public string Class { get; set; }
		[DataMember]
		public string Key { get; set; }
		[DataMember]
		public string Path { get; set; }
		[DataMember]
		public string Description { get; set; }
		/// <summary>
		/// Nothing in this class ties this flag to Children, so HasChildren can be true while
		/// Children is null or empty.
		/// </summary>
		[DataMember]
		public Boolean HasChildren { get; set; }
		/// <summary>
		/// The type is recursive: each child can hold its own Children array, so a serialized tree
		/// is as deep as the data it carries.
		/// </summary>
		[DataMember]
		public ChildData[] Children { get; set; }
		[DataMember]
		public AccessRight Access { get; set; }
		[DataMember]
		public ImageData Image1 { get; set; }
		[DataMember]
		public ImageData Image2 { get; set; }
		[DataMember]
		public GroupData Group { get; set; }
		[DataMember]
		public IconData IconInformation { get; set; }
		[DataMember]
		public string PrimaryKey { get; set; }
		[DataMember]
		public bool Hidden { get; set; }
	}

	[DataContract]
	public class MenuItemData
	{
		/// <summary>
		/// These bit values are combined into the byte State instead of being stored as this enum;
		/// for example, State 0x03 makes Disabled and Checked true and RadioChecked false.
		/// </summary>
		public enum States
		{
			Default = 0x00,
			Disabled = 0x01,
			Checked = 0x02,
			RadioChecked = 0x04
		}

		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string FrameUrl { get; set; }
		[DataMember]
		public string Tooltip { get; set; }
		[DataMember]
		public Boolean Seperator { get; set; }
		[DataMember]
		public string ShortCut { get; set; }
		/// <summary>
		/// Because State is a byte it has eight bits, and the three defined flags use bits 0 to 2.
		/// </summary>
		[DataMember]
		public byte State { get; set; }
		[DataMember]
		public MenuItemData[] Items { get; set; }
		[DataMember]
		public ImageData Image1 { get; set; }
		/// <summary>
		/// This is not a [DataMember]: each side recomputes it from State by masking and comparing
		/// against Default (0), so any set bit counts.
		/// </summary>
		public bool Disabled
		{
			get { return (State & (byte)States.Disabled) != (byte)States.Default; }
		}
		public bool Checked
		{
			get { return (State & (byte)States.Checked) != (byte)States.Default; }
		}
		public bool RadioChecked
		{
			get { return (State & (byte)States.RadioChecked) != (byte)States.Default; }
		}
	}

	[DataContract]
	public class WindowData
	{
		public WindowData()
		{
		}

		/// <summary>
		/// This is the same shallow copy as ChildData's: BaseData, ParentData and IconInformation
		/// stay shared with source, and a null source throws NullReferenceException.
		/// </summary>
		public WindowData(WindowData source)
		{
			this.Hwnd = source.Hwnd;
			this.Url = source.Url;
			this.GatewayId = source.GatewayId;
			this.OpenDateTime = source.OpenDateTime;
			this.State = source.State;
			this.Primary = source.Primary;
			this.Index = source.Index;
			this.ProcessId = source.ProcessId;
			this.HideDocument = source.HideDocument;
			this.Title = source.Title;
			this.Icon = source.Icon;
			this.IconInformation = source.IconInformation;
			this.Text1 = source.Text1;
			this.Text2 = source.Text2;
			this.Text3 = source.Text3;
			this.Text4 = source.Text4;
			this.Text5 = source.Text5;
			this.Text6 = source.Text6;
			this.BaseData = source.BaseData;
			this.ParentData = source.ParentData;
		}

		[DataMember]
		public IntPtr Hwnd { get; set; }
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public Guid GatewayId { get; set; }
		[DataMember]
		public DateTime OpenDateTime { get; set; }
		[DataMember]
		public Boolean State { get; set; }
		[DataMember]
		public int ProcessId { get; set; }
		/// <summary>
		/// Unlike State and ProcessId, these three members are nullable, so they can be sent with
		/// no value at all, and a receiver must handle null before using them.
		/// </summary>
		[DataMember]
		public bool? HideDocument { get; set; }
		[DataMember]
		public uint? Index { get; set; }
		[DataMember]
		public bool? Primary { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Icon { get; set; }
		[DataMember]
		public IconData IconInformation { get; set; }
		[DataMember]
		public string Text1 { get; set; }
		[DataMember]
		public string Text2 { get; set; }
		[DataMember]
		public string Text3 { get; set; }
		[DataMember]
		public string Text4 { get; set; }
		[DataMember]
		public string Text5 { get; set; }
		[DataMember]
		public string Text6 { get; set; }
		[DataMember]
		public ChildData BaseData { get; set; }
		[DataMember]
		public ChildData ParentData { get; set; }
	}

	[DataContract]
	public class AccessRightData
	{
		/// <summary>
		/// Each value other than None is exactly one of user or group and one of name or SID, which
		/// the four properties below read back; None makes all four false.
		/// </summary>
		public enum Type
		{
			None,
			UserName,
			GroupName,
			UserSid,
			GroupSid
		}

		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public Type IdType { get; set; }
		[DataMember]
		public int AccessMask { get; set; }
		/// <summary>
		/// For example, IdType GroupSid gives IsUser false, IsGroup true, IsSid true and IsName
		/// false. These values are computed and not serialized.
		/// </summary>
		public bool IsUser { get { return IdType == Type.UserName || IdType == Type.UserSid ; } }

		public bool IsGroup { get { return IdType == Type.GroupName || IdType == Type.GroupSid; } }

		public bool IsSid { get { return IdType == Type.UserSid || IdType == Type.GroupSid; } }

		public bool IsName { get { return IdType == Type.UserName || IdType == Type.GroupName; } }
	}

	[DataContract]
	public class LoadChildrenRequest
	{
		[DataMember]
		public string Url { get; set; }
	}

	[DataContract]
	public class LoadChildrenResponse
	{
		[DataMember]
		public ChildData[] Children { get; set; }
	}

	[DataContract]
	public class LoadItemRequest
	{
		[DataMember]
		public string Url { get; set; }
		/// <summary>
		/// Neither Reload nor NoAddCache is a [DataMember], so neither is sent over WCF, and both
		/// read false on the receiving side after deserialization.
		/// </summary>
		public bool Reload { get; set; }
		public bool NoAddCache { get; set; }
	}

	[DataContract]
	public class LoadItemResponse
	{
		[DataMember]
		public ChildData Item { get; set; }
	}


	[DataContract]
	public class LoadIconRequest
	{
		[DataMember]
		public string ID { get; set; }
	}

	[DataContract]
	public class LoadIconResponse
	{
		[DataMember]
		public IconData Item { get; set; }
	}

	/// <summary>
	/// This type carries no data; callers pass an empty instance to LoadAdminIconData.
	/// </summary>
	[DataContract]
	public class LoadAdminIconDataRequest
	{
	}

	[DataContract]
	public class LoadAdminIconDataResponse
	{
		[DataMember]
		public IconData[] Item { get; set; }
	}

	[DataContract]
	public class LoadMenuRequest
	{
		public enum MenuType
		{
			Context,
			New
		}

		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public MenuType Type { get; set; }
	}

	[DataContract]
	public class LoadMenuResponse
	{
		[DataMember]
		public MenuItemData[] Items { get; set; }
	}

	[DataContract]
	public class LoadAccessRightsRequest
	{
		[DataMember]
		public string Url { get; set; }
	}

	[DataContract]
	public class LoadAccessRightsResponse
	{
		[DataMember]
		public AccessRightData[] AccessRights { get; set; }
		/// <summary>
		/// Because this is nullable, a response can carry the rights list without a mask value.
		/// </summary>
		[DataMember]
		public int? AccessMask { get; set; }
	}

	[DataContract]
	public class ExecuteCommandRequest
	{
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public string Command { get; set; }
		[DataMember]
		public string FrameUrl { get; set; }
		[DataMember]
		public IntPtr Hwnd { get; set; }

		[DataMember]
		public string[] Parameters { get; set; }
		[DataMember]
		public bool DisableRedirection { get; set; }
		[DataMember]
		public bool ForceExecution { get; set; }
	}
	/// <summary>
	/// Inherits every [DataMember] of ExecuteCommandRequest. Id is only another name for Command
	/// and is not serialized itself, so its value reaches the service through Command.
	/// </summary>
	[DataContract]
	public class ExecuteMenuCommandRequest : ExecuteCommandRequest
	{
		public string Id
		{
			get { return this.Command; }
			set { this.Command = value; }
		}

		[DataMember]
		public IntPtr OwnerHwnd { get; set; }
	}

	[DataContract]
	public class RegisterGatewayRequest
	{
		[DataMember]
		public Guid GatewayId { get; set; }
		/// <summary>
		/// The same request type is sent with Unregister true or false, so one one-way operation
		/// covers both cases.
		/// </summary>
		[DataMember]
		public Boolean Unregister { get; set; }
	}

	[DataContract]
	public class CheckDataProviderRequest
	{
		[DataMember]
		public string Url { get; set; }
	}

	[DataContract]
	public class RegisterWindowRequest
	{
		[DataMember]
		public Boolean Unregister { get; set; }
		[DataMember]
		public Boolean IsChangeContext { get; set; }
		[DataMember]
		public WindowData Item { get; set; }
	}

	[DataContract]
	public class LoadOpenWindowListResponse
	{
		[DataMember]
		public WindowData[] Windows { get; set; }
	}

	[DataContract]
	public class FindWindowRequest
	{
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public IntPtr Hwnd { get; set; }
		/// <summary>
		/// Because this is nullable, a search can leave Primary unset, which is a different state
		/// from false.
		/// </summary>
		[DataMember]
		public bool? Primary { get; set; }
	}

											 
	[DataContract]
	public class FindWindowResponse
	{
		[DataMember]
		public WindowData[] Windows { get; set; }
	}
	[DataContract]
	public class UpdateWindowDataRequest
	{
		[DataMember]
		public WindowData Item { get; set; }
	}

	[DataContract]
	public class RegisterDataProviderRequest
	{
		[DataMember]
		public String Provider { get; set; }
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public int ProcessId { get; set; }
	}

	[DataContract]
	public class XmlEventMessageRequest
	{
		[DataMember]
		public byte[] XmlData { get; set; }
	}

	[DataContract]
	public class PublishRequest
	{
		/// <summary>
		/// Wraps the event arguments that are sent to subscribers through
		/// INavigatorCallback.PublishEvent.
		/// </summary>
		[DataMember]
		public NavigatorEventArgs EventArgs { get; set; }
	}

	[DataContract]
	public class QueryOperationRedirectRequest
	{
		/// <summary>
		/// Names the operations a caller can ask a data provider about through
		/// QueryOperationRedirect; like the other enums, it is serialized by name.
		/// </summary>
		public enum OperationType
		{
			XmlMessage,
			LoadMenu,
			LoadItem,
			LoadChildren,
			ExecuteCommand,
			LoadAccessRights
		}

		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public OperationType Operation { get; set; }
		[DataMember]
		public bool RedirectDisabled { get; set; }
	}

	/// <summary>
	/// The flags and strings are independent properties; nothing in the class requires Provider or
	/// Url to be filled when Redirect is true.
	/// </summary>
	[DataContract]
	public class QueryOperationRedirectResponse
	{
		[DataMember]
		public bool Redirect { get; set; }
		[DataMember]
		public string Provider { get; set; }
		[DataMember]
		public string Url { get; set; }
		[DataMember]
		public bool Bootstrap { get; set; }
		[DataMember]
		public bool XmlHandled { get; set; }
	}
}
