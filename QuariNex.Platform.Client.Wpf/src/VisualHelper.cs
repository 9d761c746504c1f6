/*
 * Walks the descendants of a control and calls Initialize(frame) or OnLoadData on each IView it
 * finds. InitializeInnerViewsFrame follows the visual tree and does not descend below a
 * ViewBaseMvp. The other two methods follow the logical tree and recurse into every child. The
 * level argument only grows by one on each recursive call.
 */
using System.Windows;
using System.Windows.Media;

using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Wpf {
    /// <summary>
    /// Contains methods that walk the visual or logical tree of a control to
    /// initialize its inner views with a frame and to let them load their data.
    /// </summary>
    public static class VisualHelper {
        public static void InitializeInnerViewsFrame(IFrame frame, System.Windows.Media.Visual control, int level) {
            int children = VisualTreeHelper.GetChildrenCount(control);

            for (int i = 0; i <= children - 1; i++) {
                var vm = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(control, i);
                var v = vm as IView;
                if (v != null){ v.Initialize(frame); }

                int childrenofchildren = VisualTreeHelper.GetChildrenCount(vm);
                // A ViewBaseMvp child is initialized, but its own subtree is not walked. Any other
                // child that has visual children is walked one level deeper.
                if (!(v is ViewBaseMvp) && childrenofchildren > 0) {
                    InitializeInnerViewsFrame(frame, vm, level + 1);
                }
            }
        }

        public static void InitializeInnerViews(IFrame frame, System.Windows.Media.Visual control, int level) {
            if (control != null) {
                foreach (var obj in LogicalTreeHelper.GetChildren(control)) {
                    var v = obj as IView;
                    if (v != null) {v.Initialize(frame);}
                    // Logical children need not be visuals, such as string content. For those the
                    // cast gives null, and the null check at the top of the next call ends that
                    // branch.
                    InitializeInnerViews(frame, obj as System.Windows.Media.Visual, level + 1);
                }
            }
        }

        internal static void LoadDataForInnerViews(System.Windows.Media.Visual control, int level) {
            if (control != null) {
                foreach (var obj in LogicalTreeHelper.GetChildren(control)) {
                    var v = obj as IView;
                    if (v != null) { v.OnLoadData(); }
                    LoadDataForInnerViews(obj as System.Windows.Media.Visual, level + 1);
                }
            }
        }
    }
}
