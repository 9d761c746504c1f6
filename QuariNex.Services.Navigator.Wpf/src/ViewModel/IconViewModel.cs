/*
 * Holds icon metadata (ID, Key, Description, Icon16, Icon32 and SLNameBegin) as plain settable
 * properties; the constructor sets nothing, and no property raises a change notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Model;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class IconViewModel : ViewModelBase
    {
        public IconViewModel()
        {
        }
        public string ID { get; set; }
        public string Key { get; set; }
        public string Description { get; set; }
        public string Icon16 { get; set; }
        public string Icon32 { get; set; }
        public int SLNameBegin { get; set; }
    }
}
