/*
 * Represents one node of a profile tree, wrapping an IProfileDataEx record and exposing display
 * columns derived from it. Children are kept in a private list that only AddChild and RemoveChild
 * change, and these two keep each child's Parent in step. Level is set from outside and decides
 * which kind label TreeItemText returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Client.Logic {
	public class ProfileTreeItemModel : IModel {
		private List<ProfileTreeItemModel> _children = new List<ProfileTreeItemModel>();

		public IProfileDataEx Data { get; set; }

		/// <summary>
		/// A child that already has a parent is first detached from it, so a node is never in two
		/// child lists. Adding a child to its own parent again moves it to the end of the list.
		/// </summary>
		public void AddChild(ProfileTreeItemModel child) {
			if (child.Parent != null) {
				child.Parent.RemoveChild(child);
			}
			_children.Add(child);
			child.Parent = this;
		}

		/// <summary>
		/// Parent is cleared even when the child was not in this list.
		/// </summary>
		public void RemoveChild(ProfileTreeItemModel child) {
			_children.Remove(child);
			child.Parent = null;
		}

		public ProfileTreeItemModel Parent { get; private set; }
		public bool HasChildren { get { return _children.Count != 0; } }
		public IEnumerable<ProfileTreeItemModel> Children { get { return _children.AsEnumerable(); } }


		public int Level { get; set; }

		/// <summary>
		/// At level 2, UserId 0 selects the system label rather than the user label. At level 3, a
		/// non-empty Application selects the application label rather than the common one. Any
		/// other level gives an empty string.
		/// </summary>
		public string TreeItemText {
			get {
				switch (Level) {
					case 1:
						return Localization.Properties.Resources.ProfileManager_TypeConfiguration;
					case 2:
						if (Data.UserId == 0) {
							return Localization.Properties.Resources.ProfileManager_TypeSystem;
						}
						return Localization.Properties.Resources.ProfileManager_TypeUser;
					case 3:
						if (!String.IsNullOrEmpty(Data.Application)) {
							return Localization.Properties.Resources.ProfileManager_TypeApplication;
						}
						return Localization.Properties.Resources.ProfileManager_TypeCommon;
					case 4:
						return Localization.Properties.Resources.ProfileManager_TypeProperty;
					default:
						return String.Empty;
				}
			}
		}

		public string Configuration { get { return !String.IsNullOrEmpty(Data.ConfigurationName) ? Data.ConfigurationName : Localization.Properties.Resources.ProfileManager_TextDefaultConfiguration; } }

		/// <summary>
		/// A few fixed identifier strings map to localized application labels; null or any value
		/// not listed gives an empty string.
		/// </summary>
		public string Application {
			get {
				var application = String.Empty;
				if (Data.Application != null) {
					switch (Data.Application) {
						case "":
						case "00000000000000000000000000000000":
							application = Localization.Properties.Resources.ProfileManager_TypeSystem;
							break;
						case "ad8227ca600f401dbd69d79128729d1a":
							application = Localization.Properties.Resources.ProfileManager_TypeDesktop;
							break;
						case "9264e81a24f34c99ae9d1007193fc480":
							application = Localization.Properties.Resources.ProfileManager_TypeUserManagement;
							break;
						case "f9c84397ef040c4974542cbc44889e81":
							application = Localization.Properties.Resources.ProfileManager_TypeProfileManagement;
							break;
						case "ebd41436e7e94e8b8074381660bd3d6f":
							application = Localization.Properties.Resources.ProfileManager_TypeCollaborationManagement;
							break;
					}
				}
				return application;
			}
		}

		public string User { get { return Data.UserName ?? String.Empty; } }

		/// <summary>
		/// Group, Name, Index, ValueType and Value all return an empty string unless both Data.Name
		/// and Data.Value are non-null, so nodes without a property value show blank columns.
		/// </summary>
		public string Group { get { return (Data.Name == null || Data.Value == null) ? String.Empty : (Data.GroupName ?? String.Empty); } }

		public string Name { get { return (Data.Name == null || Data.Value == null) ? String.Empty : Data.Name; } }

		public string Index { get { return (Data.Name == null || Data.Value == null) ? String.Empty : Data.Index.ToString(); } }

		public string ValueType { get { return (Data.Name == null || Data.Value == null) ? String.Empty : Data.ValueType.ToString(); } }

		public string Value { get { return (Data.Name == null || Data.Value == null) ? String.Empty : Data.Value; } }

		public void UpdateView() { }

		public IView View { get; set; }
	}
}
