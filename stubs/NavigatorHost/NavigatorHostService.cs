/*
 * STAND-IN for the desktop shell's navigator service (the real host is a native program that is
 * not part of this repository). It implements the INavigator contract over a duplex NetTcp
 * endpoint on this machine, keeps its item tree, menus, admin icons, open-window list and flags in
 * memory (seeded from NavigatorData.xml) and pushes INavigatorCallback events to every registered
 * gateway when its state changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;

using QuariNex.Services.Navigator.ServiceDomain;

namespace NavigatorHost
{
	/// <summary>
	/// One instance serves every client with concurrent calls allowed, so the item tree, menus,
	/// windows, callbacks and flags are read and changed under _lock, apart from the edition and
	/// desktop window fields. Items live both in a parent/child Node tree and in _nodes, keyed by
	/// url regardless of case; NewNode adds to both, and RemoveNode drops a whole subtree from
	/// both. State changes are announced through Raise once the lock is released: it snapshots the
	/// registered callbacks and chains a Send onto _raising, so events go out in order, and a
	/// callback that throws is unregistered.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
	public class NavigatorHostService : INavigator
	{
		private class Node
		{
			public ChildData Data;
			public Node Parent;
			public List<Node> Children = new List<Node>();
		}

		private class Command
		{
			public MenuItemData Item;
			public string Action;
			public string Class;
			public LoadMenuRequest.MenuType Type;
			public string NewClass, NewName;
		}

		private readonly object _lock = new object();
		private readonly Dictionary<string, Node> _nodes = new Dictionary<string, Node>(StringComparer.OrdinalIgnoreCase);
		private readonly List<Command> _commands = new List<Command>();
		private readonly List<IconData> _adminIcons = new List<IconData>();
		private readonly List<WindowData> _windows = new List<WindowData>();
		private readonly Dictionary<Guid, INavigatorCallback> _callbacks = new Dictionary<Guid, INavigatorCallback>();
		private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
		private readonly List<string> _executed = new List<string>();
		private int _edition, _nextHwnd = 0x1000, _newCount;
		private bool _autoFitted, _shownInTaskbar, _profileShown;
		private string _documentationPath, _helpPath, _clipboard;
		private IntPtr _desktopWindow;
		private System.Threading.Tasks.Task _raising = System.Threading.Tasks.Task.FromResult(true);

		public NavigatorHostService(XDocument data)
		{
			XElement root = data.Root;
			_edition = (int?)root.Attribute("Edition") ?? 0;
			_autoFitted = (bool?)root.Attribute("AutoFittedColumns") ?? false;
			_shownInTaskbar = (bool?)root.Attribute("ShownInTaskbar") ?? true;
			_profileShown = (bool?)root.Attribute("ProfileDialogShown") ?? false;
			_documentationPath = (string)root.Attribute("DocumentationPath");
			_helpPath = (string)root.Attribute("HelpPath");
			foreach (XElement item in root.Elements("Item"))
			{
				AddNode(null, item);
			}
			foreach (XElement menu in root.Elements("Menu"))
			{
				LoadMenuRequest.MenuType type = (string)menu.Attribute("Type") == "New" ? LoadMenuRequest.MenuType.New : LoadMenuRequest.MenuType.Context;
				foreach (XElement mi in menu.Elements("MenuItem"))
				{
					_commands.Add(new Command
					{
						Class = (string)menu.Attribute("Class"),
						Type = type,
						Action = (string)mi.Attribute("Action") ?? "none",
						NewClass = (string)mi.Attribute("NewClass"),
						NewName = (string)mi.Attribute("NewName"),
						Item = new MenuItemData
						{
							Id = (string)mi.Attribute("Id"),
							Name = (string)mi.Attribute("Name"),
							Tooltip = (string)mi.Attribute("Tooltip") ?? (string)mi.Attribute("Name") ?? string.Empty,
							FrameUrl = (string)mi.Attribute("FrameUrl"),
							Seperator = (bool?)mi.Attribute("Seperator") ?? false,
							State = (byte)((bool?)mi.Attribute("Disabled") == true ? MenuItemData.States.Disabled : MenuItemData.States.Default)
						}
					});
				}
			}
			foreach (XElement icon in root.Elements("AdminIcon"))
			{
				_adminIcons.Add(new IconData
				{
					ID = (string)icon.Attribute("ID"),
					Key = (string)icon.Attribute("Key"),
					Text = (string)icon.Attribute("Text"),
					Description = (string)icon.Attribute("Description"),
					FrameUrl = (string)icon.Attribute("FrameUrl")
				});
			}
		}

		/// <summary>Commands run so far, as "id url" lines (shown on the console).</summary>
		public IList<string> Executed { get { lock (_lock) return _executed.ToList(); } }

		private Node AddNode(Node parent, XElement e)
		{
			string key = (string)e.Attribute("Key") ?? (string)e.Attribute("Name");
			Node node = NewNode(parent, (string)e.Attribute("Url") ?? ChildUrl(parent, key), (string)e.Attribute("Name") ?? key, (string)e.Attribute("Class"), key);
			node.Data.Description = (string)e.Attribute("Description");
			foreach (XElement child in e.Elements("Item"))
			{
				AddNode(node, child);
			}
			return node;
		}

		private static string ChildUrl(Node parent, string key)
		{
			return parent.Data.Url.EndsWith("/") ? parent.Data.Url + key : parent.Data.Url + "/" + key;
		}

		private Node NewNode(Node parent, string url, string name, string cls, string key)
		{
			Node node = new Node
			{
				Parent = parent,
				Data = new ChildData
				{
					Url = url, Name = name, Tooltip = name, Class = cls, Key = key,
					ParentUrl = parent == null ? null : parent.Data.Url,
					ObjPath = parent == null ? "" : parent.Data.ObjPath + "\\" + name,
					Path = parent == null ? "" : parent.Data.Path + "/" + key,
					Access = ChildData.AccessRight.Full
				}
			};
			if (parent != null)
			{
				parent.Children.Add(node);
			}
			_nodes[url] = node;
			return node;
		}

		private void RemoveNode(Node node)
		{
			foreach (Node child in node.Children.ToList())
			{
				RemoveNode(child);
			}
			_nodes.Remove(node.Data.Url);
			if (node.Parent != null)
			{
				node.Parent.Children.Remove(node);
			}
		}

		private static ChildData Copy(Node node)
		{
			return new ChildData(node.Data) { HasChildren = node.Children.Count > 0, Children = null };
		}

		private static FaultException<ExceptionDetail> Fault(string message)
		{
			return new FaultException<ExceptionDetail>(new ExceptionDetail(new InvalidOperationException(message)), message);
		}

		private Node Find(string url)
		{
			Node node;
			if (url == null || !_nodes.TryGetValue(url, out node))
			{
				throw Fault("Unknown navigator item: " + url);
			}
			return node;
		}

		private void Raise(NavigatorEventArgs.EventType type, string item, string parent)
		{
			PublishRequest request = new PublishRequest { EventArgs = new NavigatorEventArgs { Type = type, Item = item, Parent = parent } };
			// Sent after the current call has returned, one event after the other.
			lock (_lock)
			{
				KeyValuePair<Guid, INavigatorCallback>[] callbacks = _callbacks.ToArray();
				_raising = _raising.ContinueWith(_ => Send(callbacks, request));
			}
		}

		private void Send(KeyValuePair<Guid, INavigatorCallback>[] callbacks, PublishRequest request)
		{
			foreach (KeyValuePair<Guid, INavigatorCallback> callback in callbacks)
			{
				try
				{
					callback.Value.PublishEvent(request);
				}
				catch (Exception)
				{
					lock (_lock)
					{
						_callbacks.Remove(callback.Key);
					}
				}
			}
		}

		#region INavigator

		public LoadChildrenResponse LoadChildren(LoadChildrenRequest request)
		{
			lock (_lock)
			{
				return new LoadChildrenResponse { Children = Find(request.Url).Children.Select(Copy).ToArray() };
			}
		}

		public LoadIconResponse LoadIcon(LoadIconRequest request)
		{
			lock (_lock)
			{
				return new LoadIconResponse { Item = _adminIcons.FirstOrDefault(i => i.ID == request.ID) };
			}
		}

		public LoadAdminIconDataResponse LoadAdminIconData(LoadAdminIconDataRequest request)
		{
			lock (_lock)
			{
				return new LoadAdminIconDataResponse { Item = _adminIcons.ToArray() };
			}
		}

		public LoadItemResponse LoadItem(LoadItemRequest request)
		{
			lock (_lock)
			{
				return new LoadItemResponse { Item = Copy(Find(request.Url)) };
			}
		}

		public LoadMenuResponse LoadMenu(LoadMenuRequest request)
		{
			lock (_lock)
			{
				string cls = Find(request.Url).Data.Class;
				return new LoadMenuResponse { Items = _commands.Where(c => c.Class == cls && c.Type == request.Type).Select(c => c.Item).ToArray() };
			}
		}

		/// <summary>
		/// Runs a command of the item's menus (or an admin icon's command): "open" opens a window
		/// for the item, "add" adds a child, "delete" removes the item, "copy"/"paste" clone an
		/// item under another, "refresh" asks the clients to reload their columns. A new child (added
		/// or pasted) is published as ITEMCLONED with the child and its parent, on which the clients
		/// reload the parent's open column and select the child; a deleted item as ITEMADDED with its
		/// parent, on which the clients drop it from the parent's column and close the columns after.
		/// </summary>
		public void ExecuteMenuCommand(ExecuteMenuCommandRequest request)
		{
			NavigatorEventArgs.EventType type;
			string item, parent;
			lock (_lock)
			{
				Node node = Find(request.Url);
				Command command = _commands.FirstOrDefault(c => c.Item.Id == request.Id && c.Class == node.Data.Class);
				string action = command != null ? command.Action : _adminIcons.Any(i => i.Key == request.Id || i.ID == request.Id) ? "none" : null;
				if (action == null)
				{
					throw Fault("Unknown command " + request.Id + " for " + request.Url);
				}
				if (command != null && command.Item.Disabled)
				{
					throw Fault("Command " + request.Id + " is disabled");
				}
				_executed.Add(request.Id + " " + request.Url);
				Console.WriteLine("Executed {0} on {1}", request.Id, request.Url);
				switch (action)
				{
					case "open":
						WindowData window = new WindowData
						{
							Url = node.Data.Url, Hwnd = new IntPtr(++_nextHwnd), Title = node.Data.Name, State = true,
							Primary = true, OpenDateTime = DateTime.Now, ProcessId = Process.GetCurrentProcess().Id, BaseData = Copy(node)
						};
						_windows.Insert(0, window);
						type = NavigatorEventArgs.EventType.WindowOpening; item = window.Url; parent = window.Hwnd.ToString();
						break;
					case "add":
						string key = "New" + (++_newCount);
						Node added = NewNode(node, ChildUrl(node, key), (command.NewName ?? "New") + " " + _newCount, command.NewClass ?? node.Data.Class, key);
						type = NavigatorEventArgs.EventType.ITEMCLONED; item = added.Data.Url; parent = node.Data.Url;
						break;
					case "delete":
						if (node.Parent == null)
						{
							throw Fault("The root item cannot be deleted");
						}
						RemoveNode(node);
						type = NavigatorEventArgs.EventType.ITEMADDED; item = node.Data.Url; parent = node.Parent.Data.Url;
						break;
					case "copy":
						_clipboard = node.Data.Url;
						return;
					case "paste":
						Node source;
						if (_clipboard == null || !_nodes.TryGetValue(_clipboard, out source))
						{
							throw Fault("Nothing to paste");
						}
						string cloneKey = source.Data.Key + "_" + (++_newCount);
						Node clone = NewNode(node, ChildUrl(node, cloneKey), source.Data.Name + " (" + _newCount + ")", source.Data.Class, cloneKey);
						type = NavigatorEventArgs.EventType.ITEMCLONED; item = clone.Data.Url; parent = node.Data.Url;
						break;
					case "refresh":
						type = NavigatorEventArgs.EventType.REFRESH_COLUMNS; item = node.Data.Url; parent = null;
						break;
					default:
						return;
				}
			}
			Raise(type, item, parent);
		}

		public void RegisterGateway(RegisterGatewayRequest request)
		{
			lock (_lock)
			{
				if (request.Unregister)
				{
					_callbacks.Remove(request.GatewayId);
				}
				else
				{
					_callbacks[request.GatewayId] = OperationContext.Current.GetCallbackChannel<INavigatorCallback>();
				}
			}
		}

		public bool CheckDataProvider(CheckDataProviderRequest request)
		{
			lock (_lock)
			{
				return request.Url != null && _nodes.ContainsKey(request.Url);
			}
		}

		/// <summary>
		/// Registering a known window (same url and handle) moves it to the top of the list.
		/// </summary>
		public void RegisterWindow(RegisterWindowRequest request)
		{
			WindowData item = request.Item;
			bool known;
			lock (_lock)
			{
				WindowData existing = _windows.FirstOrDefault(w => w.Url == item.Url && w.Hwnd == item.Hwnd);
				known = existing != null;
				if (known)
				{
					_windows.Remove(existing);
				}
				if (!request.Unregister)
				{
					_windows.Insert(0, new WindowData(item) { Title = item.Title ?? (_nodes.ContainsKey(item.Url ?? "") ? _nodes[item.Url].Data.Name : item.Url) });
				}
			}
			if (request.Unregister && known)
			{
				Raise(NavigatorEventArgs.EventType.WindowClosed, item.Url, item.Hwnd.ToString());
			}
			else if (!request.Unregister)
			{
				Raise(known ? NavigatorEventArgs.EventType.WindowListChanged : NavigatorEventArgs.EventType.WindowOpening, item.Url, item.Hwnd.ToString());
			}
		}

		public void UpdateWindowData(UpdateWindowDataRequest request)
		{
			lock (_lock)
			{
				int index = _windows.FindIndex(w => w.Url == request.Item.Url && w.Hwnd == request.Item.Hwnd);
				if (index < 0)
				{
					return;
				}
				_windows[index] = new WindowData(request.Item);
			}
			Raise(NavigatorEventArgs.EventType.WindowListChanged, request.Item.Url, request.Item.Hwnd.ToString());
		}

		public LoadOpenWindowListResponse LoadOpenWindowList()
		{
			lock (_lock)
			{
				return new LoadOpenWindowListResponse { Windows = _windows.ToArray() };
			}
		}

		public FindWindowResponse FindWindow(FindWindowRequest request)
		{
			lock (_lock)
			{
				return new FindWindowResponse
				{
					Windows = _windows.Where(w => (request.Url == null || w.Url == request.Url)
						&& (request.Hwnd == IntPtr.Zero || w.Hwnd == request.Hwnd)
						&& (request.Primary == null || w.Primary == request.Primary)).ToArray()
				};
			}
		}

		public void ActivateDesktop()
		{
			Raise(NavigatorEventArgs.EventType.ActivateDesktop, null, null);
		}

		public void PublishEvent(NavigatorEventArgs.EventType type, string itemUrl, string parentUrl)
		{
			Raise(type, itemUrl, parentUrl);
		}

		public void CloseApplication(ExecuteMenuCommandRequest request)
		{
			RegisterWindow(new RegisterWindowRequest { Unregister = true, Item = new WindowData { Url = request.Url, Hwnd = request.Hwnd } });
		}

		public int GetServiceHostProcessId()
		{
			return Process.GetCurrentProcess().Id;
		}

		public int GetDataProviderProcessId(CheckDataProviderRequest request)
		{
			return CheckDataProvider(request) ? Process.GetCurrentProcess().Id : 0;
		}

		public void RegisterDesktopWindow(IntPtr window)
		{
			_desktopWindow = window;
		}

		public IntPtr GetDesktopWindow()
		{
			return _desktopWindow;
		}

		public bool GetSetAutoFittedNavigatorColumns(bool? isAutoFitted)
		{
			lock (_lock) return isAutoFitted.HasValue ? (_autoFitted = isAutoFitted.Value) : _autoFitted;
		}

		public bool GetSetShownInTaskbar(bool? isShownInTaskbar)
		{
			lock (_lock) return isShownInTaskbar.HasValue ? (_shownInTaskbar = isShownInTaskbar.Value) : _shownInTaskbar;
		}

		public bool GetSetIsProfileDialogShown(bool? isProfileShown)
		{
			lock (_lock) return isProfileShown.HasValue ? (_profileShown = isProfileShown.Value) : _profileShown;
		}

		public string GetSetDocumentationPath(string documentation)
		{
			lock (_lock) return documentation != null ? (_documentationPath = documentation) : _documentationPath;
		}

		public string GetSetHelpPath(string help)
		{
			lock (_lock) return help != null ? (_helpPath = help) : _helpPath;
		}

		public int GetEdition()
		{
			return _edition;
		}

		public LoadAccessRightsResponse LoadAccessRights(LoadAccessRightsRequest request)
		{
			lock (_lock)
			{
				Find(request.Url);
				return new LoadAccessRightsResponse { AccessRights = new AccessRightData[0] };
			}
		}

		public string LoadStringProperty(string key)
		{
			lock (_lock)
			{
				string value;
				return _properties.TryGetValue(key, out value) ? value : null;
			}
		}

		public void SaveStringProperty(string key, string value)
		{
			lock (_lock) _properties[key] = value;
		}

		#endregion
	}
}
