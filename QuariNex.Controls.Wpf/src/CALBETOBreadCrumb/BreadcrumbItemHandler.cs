namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    /// <summary>
    /// Represents the method that will handle the HideBreadcrumb event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A BreadcrumbItemEventArgs that contains the event data.</param>
    public delegate void BreadcrumbItemEventHandler(object sender, BreadcrumbItemEventArgs e);
}
