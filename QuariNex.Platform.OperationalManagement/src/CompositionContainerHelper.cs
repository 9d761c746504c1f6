namespace QuariNex.Platform.OperationalManagement
{
    using System.ComponentModel.Composition.Hosting;

    /// <summary>
    /// Holds the shared composition container.
    /// </summary>
    internal static class CompositionContainerHelper
    {
        internal static CompositionContainer Container { get; set; }
    }
}
