/*
 * Turns a WindowData into a display model for one window. The constructor copies the window's
 * fields and, when base data is present, derives the name, group type, key description and icon
 * paths from it. When parent data is present, it also fills any null Text1–Text6 slot from
 * computed properties. If Url is an empty string, only State and IsCurrent are set. DisplayUrl,
 * DisplayText and ShortDescriptionWithoutTitle trim the parent's path, description and name out of
 * this element's values. Icon16 and Icon32 load their bitmaps from file paths on first read and
 * cache them frozen.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Services.Navigator.Wpf.Model;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class ElementViewModel : ViewModelBase
    {
        public ElementViewModel(WindowData windowData, ColumnRepository columnRepository)
            : base(columnRepository)
        {
            IsCurrent = false;
            // State holds the inverse of the window's State flag.
            State = !(windowData.State);

            // A null Url passes this test; only an empty string skips the rest of the setup.
            if (windowData.Url != String.Empty)
            {
                Url = windowData.Url;
                Title = windowData.Title;

                Handle = windowData.Hwnd;

                // Name defaults to the title and is replaced by the base data's name when there is
                // one.
                Name = Title;

                Text1 = windowData.Text1;
                Text2 = windowData.Text2;
                Text3 = windowData.Text3;
                Text4 = windowData.Text4;
                Text5 = windowData.Text5;
                Text6 = windowData.Text6;
                ChildData cd = windowData.BaseData;
                if (cd != null)
                {
                    ToolTip = cd.Tooltip;

                    BaseData = cd;
                    Name = cd.Name;
                    Class = cd.Class;
                    DocDir = cd.Path;
                    ProjectDir = cd.ParentProjectUrl;

                    if (cd.IconInformation != null)
                    {
                        Icon16Path = cd.IconInformation.Icon16;
                        Icon32Path = cd.IconInformation.Icon32;
                        GroupType = cd.IconInformation.Description;
                    }

                    // When the icon gives no description, the window title becomes the group type.
                    if (string.IsNullOrEmpty(GroupType) && !string.IsNullOrEmpty(Title))
                        GroupType = Title;

                    Description = (cd.Description == null) ? string.Empty : cd.Description;
                    Key = cd.Key;
                    // With Key "A1", GroupType "Doc" and Description "Main", KeyDescription is "A1
                    // - Main". If Key matches GroupType after trimming, KeyDescription becomes
                    // Name, but only when GroupType differs from Name; otherwise it stays null.
                    if (Key != null && Key.Trim() != (GroupType ?? String.Empty).Trim())
                        KeyDescription = (Description != string.Empty) ? Key + " - " + Description : Key;
                    else if (GroupType != Name)
                        KeyDescription = Name;
                }
                else
                {
                    if (!string.IsNullOrEmpty(Title))
                        GroupType = Title;
                }

                // The window's own icon paths override those taken from the base data; GroupType
                // keeps the base data's description.
                if (windowData.IconInformation != null)
                {
                    Icon16Path = windowData.IconInformation.Icon16;
                    Icon32Path = windowData.IconInformation.Icon32;
                }

                if (windowData.ParentData != null)
                {
                    // Parent must be set before the Text slots below, because DisplayUrl,
                    // DisplayText, Text5 and ShortDescriptionWithoutTitle read it.
                    Parent = windowData.ParentData;
                    ParentProjectName = windowData.ParentData.Name;

                    // Only null slots are filled, in order; Text2 is compared with Text1 after
                    // Text1 has been filled, so a key description equal to the group type is not
                    // shown twice.
                    Text1 = ((Text1 == null) ? GroupType : Text1);
                    Text2 = ((Text2 == null && KeyDescription != Text1) ? KeyDescription : Text2);
                    Text3 = ((Text3 == null) ? DisplayUrl : Text3);
                    Text4 = ((Text4 == null) ? DisplayText : Text4);
                    Text5 = ((Text5 == null) ? Parent.Description : Text5);
                    Text6 = ((Text6 == null) ? ShortDescriptionWithoutTitle : Text6);
                }
                else
                {
                    ParentProjectName = Constants.DEFAULT_PARENTPROJECT_NAME;
                }
            }
        }

        public string ShortDescriptionWithoutTitle
        {
            get
            {
                // Removes every occurrence of a backslash plus the trimmed DisplayText from the
                // parent's tooltip; for example, "Proj\Sub" with DisplayText "Sub" gives "Proj".
                // If DisplayText is empty, every backslash is removed.
                return (Parent != null && Parent.Tooltip != null) ? Parent.Tooltip.Replace("\\" + DisplayText.Trim(), String.Empty) : String.Empty;
            }
        }

        public bool State { get; set; }

        /// <summary>
        /// If GetPathFromUrl gives "/a/b" for the parent and "/a/b/c/d/file.x" for Url, the parent
        /// prefix is cut to "/c/d/file.x". Then the last segment is dropped at index 4, giving
        /// "/c/d", which becomes "\c\d". When the last slash is at index 0 or absent, the path is
        /// returned as is, with forward slashes. It is empty when there is no parent URL.
        /// </summary>
        public string DisplayUrl
        {
            get
            {
                string displayUrl = string.Empty;
                if (Parent != null && Parent.Url != null)
                {
                    string parentUrl = GetPathFromUrl(Parent.Url);
                    displayUrl = GetPathFromUrl(Url);
                    if (displayUrl.StartsWith(parentUrl))
                    {
                        displayUrl = displayUrl.Substring(parentUrl.Length);
                    }
                    int lastIndex = displayUrl.LastIndexOf("/");
                    if (lastIndex > 0)
                    {
                        displayUrl = displayUrl.Substring(0, lastIndex).Replace("/", "\\");
                    }
                }
                return displayUrl;
            }
        }
        public bool IsCurrent { get; set; }
        public string ParentProjectName { get; set; }
        public ChildData Parent { get; set; }
        public ChildData BaseData { get; set; }
        public IntPtr Handle { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Returns the parent's name with every occurrence of its description removed; for example,
        /// Name "Proj Main" and Description " Main" give "Proj". It is empty when there is no
        /// parent.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (Parent != null)
                {
                    if (!string.IsNullOrEmpty(Parent.Description))
                    {
                        return Parent.Name.Replace(Parent.Description, String.Empty);
                    }
                    else
                    {
                        return Parent.Name;
                    }
                }
                return String.Empty;
            }
        }

        public string ToolTipText
        {
            get
            {
                return Name;
            }
        }

        public string Url { get; set; }
        public string DocDir { get; set; }
        public string ProjectDir { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string KeyDescription { get; set; }
        public string Key { get; set; }

        public string Class { get; set; }

        private string _groupType = String.Empty;
        /// <summary>
        /// Unlike most properties here, it raises a change notification, so a later assignment
        /// updates bound views.
        /// </summary>
        public string GroupType
        {
            get { return _groupType; }
            set
            {
                _groupType = value;
                OnPropertyChanged("GroupType");
            }
        }

        private BitmapImage _icon32;
        /// <summary>
        /// The image is loaded on the first read of an existing file and frozen when possible, so
        /// it can no longer change and may be read from other threads. A missing file returns null,
        /// and the check repeats on each read. Changing Icon32Path after a successful load does not
        /// replace the cached image.
        /// </summary>
        public ImageSource Icon32
        {
            get
            {
                if (_icon32 != null)
                {
                    return _icon32;
                }
                else
                {
                    if (File.Exists(Icon32Path))
                    {
                        _icon32 = new BitmapImage(new Uri(Icon32Path));
                        if (_icon32.CanFreeze)
                            _icon32.Freeze();
                        return _icon32;
                    }
                }
                return null;
            }
        }

        private string _icon32Path = String.Empty;
        public string Icon32Path
        {
            get
            {
                return _icon32Path;
            }
            set
            {
                _icon32Path = value;
            }
        }

        private string _icon16Path = String.Empty;
        public string Icon16Path
        {
            get
            {
                return _icon16Path;
            }
            set
            {
                _icon16Path = value;
            }
        }

        private BitmapImage _icon16;
        /// <summary>
        /// Same lazy, cached and frozen loading as Icon32, using Icon16Path.
        /// </summary>
        public ImageSource Icon16
        {
            get
            {
                if (_icon16 != null)
                {
                    return _icon16;
                }
                else
                {
                    if (File.Exists(Icon16Path))
                    {
                        _icon16 = new BitmapImage(new Uri(Icon16Path));
                        if (_icon16.CanFreeze)
                            _icon16.Freeze();
                        return _icon16;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Text1–Text6 are copied from the window data and, when there is a parent, any null slots
        /// are filled in the constructor; none raises change notifications.
        /// </summary>
        public string Text1 { get; set; }

        public string Text2 { get; set; }

        public string Text3 { get; set; }

        public string Text4 { get; set; }

        public string Text5 { get; set; }

        public string Text6 { get; set; }
    }
}
