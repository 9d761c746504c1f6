/*
 * Base for tree nodes bound to a WPF tree. It keeps a type tag, a business proxy context, a model
 * and a child collection. It raises PropertyChanged for the icon, text, expanded and selected
 * state so bound items update, and each of those four setters notifies only when the value
 * actually changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System.Drawing;

namespace QuariNex.Platform.Client.Wpf
{
    public abstract class TreeViewItemBase : ITreeViewItem, INotifyPropertyChanged
    {
        #region Member variables

        /// <summary>
        /// Created once and exposed read-only through Children, so callers add and remove nodes in
        /// place and bindings to the collection stay valid.
        /// </summary>
        private ObservableCollection<ITreeViewItem> _children = new ObservableCollection<ITreeViewItem>();

        private byte[] _icon;
        private string _text;
        private bool _isSelected;
        private bool _isExpanded;

        #endregion

        #region Construction

        /// <summary>
        /// Setting properties here raises no notification, since no handler can be attached before
        /// construction finishes. Every new node starts with IsSaveNeeded true.
        /// </summary>
        public TreeViewItemBase(string type, BusinessProxyBase context, IModel model, string displayText, Bitmap icon, bool isExpanded, bool isPlugin)
        {
            this.Type = type;
            this.Context = context;
            this.Text = displayText;
            this.Model = model;
            this.IsExpanded = isExpanded;
            this.IsPlugin = isPlugin;
            this.IsSaveNeeded = true;
        }
        #endregion

        #region Property changed

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        #region Public implementation

        public virtual byte[] Icon
        {
            get { return _icon; }
            set
            {
                // Arrays compare by reference: assigning a new array with the same bytes still
                // notifies, while changing bytes inside the current array does not.
                if (_icon != value)
                {
                    _icon = value;
                    this.NotifyPropertyChanged("Icon");
                }
            }
        }

        public virtual string Text
        {
            get { return _text; }
            set
            {
                // Strings compare by value, so setting "abc" when the text is already "abc" raises
                // nothing.
                if (_text != value)
                {
                    _text = value;
                    this.NotifyPropertyChanged("Text");
                }
            }
        }

        public virtual bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    this.NotifyPropertyChanged("IsExpanded");
                }
            }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    this.NotifyPropertyChanged("IsSelected");
                }
            }
        }

        public virtual string Type { get; set; }

        public virtual ObservableCollection<ITreeViewItem> Children
        {
            get { return _children; }
        }

        public virtual bool HasChildren
        {
            // True for one or more children; an empty collection gives false.
            get { return (this.Children != null && this.Children.Count > 0); }
        }

        public virtual bool IsDeleted { get; set; }

        public virtual IModel Model { get; set; }

        /// <summary>
        /// Settable only from this class and its subclasses; the constructor fills it with the
        /// supplied proxy.
        /// </summary>
        public virtual QuariNex.Platform.Client.Core.IBusinessProxy Context { get; protected set; }

        public virtual bool IsPlugin { get; set; }

        #region IsSaveNeeded

        /// <summary>
        /// Kennzeichnet, ob ein Objekt gespeichert werden muss
        /// </summary>
        public virtual bool IsSaveNeeded { get; set; }

        #endregion

        #endregion
    }
}
