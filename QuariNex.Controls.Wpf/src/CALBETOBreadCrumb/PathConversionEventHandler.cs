namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    /// <summary>
    /// Represents the method that will handle the PathConversion event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A PathConversionEventArgs that contains the event data.</param>
    public delegate void PathConversionEventHandler(object sender, PathConversionEventArgs e);
}
