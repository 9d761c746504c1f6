using System.Windows;
using System.Windows.Controls;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// A dialog window showing a frame of a module of the product specification, e.g.
    /// new DialogFrame("2Basic", "Profile").ShowDialog().
    /// </summary>
    public class DialogFrame : FrameBase
    {
        public DialogFrame(string moduleName, string frameName)
        {
            // the frame container goes into the border named layoutPlaceholder (LoadFrameContainer)
            NameScope.SetNameScope(this, new NameScope());
            var layoutPlaceholder = new Border();
            RegisterName("layoutPlaceholder", layoutPlaceholder);
            Content = layoutPlaceholder;

            Environment = ClientEnvironment.Instance;
            if (Application.Current != null && Application.Current.MainWindow != this)
            {
                Owner = Application.Current.MainWindow;
            }
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            InitializeFrameContent("/" + moduleName + "/" + frameName);
            SetWindowTitle(FrameSpecification.Title);
            Closed += (sender, e) => OnCloseWindow();
        }
    }
}
