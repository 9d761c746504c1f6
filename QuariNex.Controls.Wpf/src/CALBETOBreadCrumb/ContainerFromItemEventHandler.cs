namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    /// <summary>
    /// Represents the method that will handle the ContainerFromItem event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A ContainerFromItemEventArgs that contains the event data.</param>
    public delegate void ContainerFromItemEventHandler(object sender, ContainerFromItemEventArgs e);
}
