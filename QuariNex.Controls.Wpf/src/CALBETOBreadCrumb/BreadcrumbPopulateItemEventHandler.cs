namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    /// <summary>
    /// Represents the method that will handle the PopulateItem event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A BreadcrumbPopulateItemEventArgs that contains the event data.</param>
    public delegate void BreadcrumbPopulateItemEventHandler(object sender, BreadcrumbPopulateItemEventArgs e);
}
