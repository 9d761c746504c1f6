/*
 * Image editor that raises a routed MenuOpen event before it builds its context menu popup, so
 * handlers can stop the menu. Handlers subscribe through the MenuOpen accessors, and InitMenuPopup
 * runs the base initialization only when RaiseMenuOpenEvent returns the Allow flag as true.
 */
using DevExpress.Xpf.Editors;
using System.Windows;
using QuariNex.Controls.Common;
using System.ComponentModel;

namespace QuariNex.Controls
{
    public class ImageEdit: DevExpress.Xpf.Editors.ImageEdit
    {
        private static readonly System.Type _thisType;
        public static readonly RoutedEvent MenuOpenEvent;

		static ImageEdit()
        {
			_thisType = typeof(ImageEdit);
            // Direct routing means only handlers attached to this editor instance receive the
            // event; it does not bubble to parent elements.
            MenuOpenEvent = EventManager.RegisterRoutedEvent("MenuOpen", RoutingStrategy.Direct, typeof(MenuOpenEventHandler), _thisType);
		}

        public ImageEdit()
            : base()
        {
        }

        [Category("Options Behavior")]
        public event MenuOpenEventHandler MenuOpen
        {
            add { this.AddHandler(MenuOpenEvent, value); }
            remove { this.RemoveHandler(MenuOpenEvent, value); }
        }

        protected internal bool RaiseMenuOpenEvent(object menu)
        {
            var args = new MenuOpenEventArgs(MenuOpenEvent, menu);
            this.RaiseEvent(args);
            return args.Allow;
        }

        protected override void InitMenuPopup()
        {
            if (RaiseMenuOpenEvent(MenuPopup))
            {
                base.InitMenuPopup();
            }
        }

        public delegate void MenuOpenEventHandler(object sender, MenuOpenEventArgs e);    
    }
}
