namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    /// <summary>
    ///Represents the method that will handle the ApplyProperties event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A ApplyPropertiesEventArgs that contains the event data.</param>
    public delegate void ApplyPropertiesEventHandler(object sender, ApplyPropertiesEventArgs e);
}
