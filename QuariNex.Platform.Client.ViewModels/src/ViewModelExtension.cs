/*
 * XAML markup extension that returns the view model ViewModelLifetimeHelper.RequestViewModel
 * provides for the four name properties set in markup.
 */
using QuariNex.Platform.Client.Core;
using System;
using System.Windows.Markup;


namespace QuariNex.Platform.Client.ViewModels
{
  
  //<summary>
  //ViewModel Markup Extension
  //erstellen eines ViewModels in XAML
  //</summary>
  public class ViewModelExtension : MarkupExtension
  {
    public String InstanceName { get; set; }
    public String ModuleName { get; set; }
    public String TypeName { get; set; }
    public String AssemblyName { get; set; }
    
    /// <summary>
    /// The service provider is not used; the result depends only on the four properties.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return ViewModelLifetimeHelper.RequestViewModel(InstanceName, ModuleName, TypeName, AssemblyName);
    }
  }
}
