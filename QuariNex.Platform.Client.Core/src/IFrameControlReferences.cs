namespace QuariNex.Platform.Client.Core
{
  public interface IFrameControlReferences
  {    
    /// <summary>Creates the Name of the View from an Assembly Name.  This Name is used to then retrieve the full view specification.
    /// 
    /// </summary>
    string ViewName { get; set; }

    /// <summary>Name of the Container where the View should be loaded.</summary>    
    string Placeholder { get; set; }    

    /// <summary>Should the View be loaded initially or not.</summary>    
    bool Visible { get; set; }

    /// <summary>Indicates that view should be loaded as tabbed pane
    /// 
    /// </summary>
    bool IsTabbed { get; set; }

    /// <summary>
    /// Header of the tabbed layout
    /// </summary>
    string Header { get; set; }

    /// <summary>
    /// indicates that tabbed layout will be shown or not
    /// </summary>
    bool ShowHeader { get; set; }    
  }
}
