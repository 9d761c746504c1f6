/*
 * Navigation bar that, once loaded, removes its group controls, group headers and explorer-bar
 * expand buttons from the Tab order, and attaches a key handler when its view is an explorer-bar
 * view.
 */
using System.Windows;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.NavBar;
using System;
using System.Windows.Input;
using DevExpress.Xpf.Mvvm.Native;
using DevExpress.Xpf.Mvvm;

namespace QuariNex.Controls
{
    public class NavBarControl : DevExpress.Xpf.NavBar.NavBarControl
    {
        public NavBarControl()
            : base()
        {
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            const bool isTabStopTarget = false;

            // Queued on the dispatcher so the walk runs after the current Loaded processing; each
            // pass changes only elements of one type, since the as-cast gives null for the rest
            // and Do skips null.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ForEachElement(el => (el as NavBarGroupControl).Do(x => x.IsTabStop = isTabStopTarget));
                this.ForEachElement(el => (el as NavBarGroupHeader).Do(x => x.IsTabStop = isTabStopTarget));
                this.ForEachElement(el => (el as ExplorerBarExpandButton).Do(x => x.IsTabStop = isTabStopTarget));
            }));

            var view = this.View as ExplorerBarView;
            if (view != null)
            {
                view.KeyDown += view_KeyDown;
            }

            base.OnLoaded(sender, e);
        }

        void view_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
