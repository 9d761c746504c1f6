using System.Collections.Generic;
using System.Windows;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    /// <summary>
    /// For the containers without fixed layout (Basic, Tab, Dialog): one placeholder per control
    /// reference of the frame, registered under the reference's placeholder name so that the frame
    /// finds it (FindName in LoadView).
    /// </summary>
    internal static class ContainerPlaceholders
    {
        public static IList<KeyValuePair<IFrameControlReferences, Placeholder>> Create(FrameContainerBase container)
        {
            var placeholders = new List<KeyValuePair<IFrameControlReferences, Placeholder>>();
            if (NameScope.GetNameScope(container) == null)
            {
                NameScope.SetNameScope(container, new NameScope());
            }
            foreach (IFrameControlReferences reference in container.Frame.FrameSpecification.FrameControlReferences)
            {
                if (string.IsNullOrEmpty(reference.Placeholder) || container.FindName(reference.Placeholder) != null)
                {
                    continue;
                }
                var placeholder = new Placeholder();
                container.RegisterName(reference.Placeholder, placeholder);
                placeholders.Add(new KeyValuePair<IFrameControlReferences, Placeholder>(reference, placeholder));
            }
            return placeholders;
        }
    }
}
