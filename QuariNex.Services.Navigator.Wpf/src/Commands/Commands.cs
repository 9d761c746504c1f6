/*
 * Static helpers that wrap NavigatorServiceGateway calls for the panel: loading children, items
 * and menus, running commands, registering, finding and activating windows, and reading and
 * writing panel settings in the current user's registry. Most methods turn NavigatorException into
 * null or false, so callers test the result instead of catching. The first GetChildren overload,
 * ExecuteMenuItem and ExecuteCommand rethrow it, and ActivateWindow has no handler at all.
 * Settings are a single XML string in the value "Settings": SaveNavigatorSettings writes a
 * Navigator element with a Height attribute and one Column child per column. GetNavigatorHeight
 * reads that attribute back, and LoadNavigatorSettings reads the Column values into the
 * repository.
 */
namespace QuariNex.Services.Navigator.Wpf.Commands
{
    #region Using Directives

    using QuariNex.Platform.Common;
    using QuariNex.Services.Navigator.ServiceDomain;
    using QuariNex.Services.Navigator.ServiceGateway;
    using QuariNex.Services.Navigator.Wpf.Common;
    using QuariNex.Services.Navigator.Wpf.Model;
    using QuariNex.Services.Navigator.Wpf.View;
    using QuariNex.Services.Navigator.Wpf.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml.Linq;

    using Microsoft.Win32;

    #endregion    

    /// <summary>
    /// Defines the <see cref="Commands" />
    /// </summary>
    public class Commands
    {
        #region Methods - static

        /// <summary>
        /// Loads the top-level children of Constants.DEFAULT_URL; an empty array is returned as
        /// null.
        /// </summary>
        public static ChildData[] GetChildren(NavigatorServiceGateway gateway)
        {
            try
            {
                LoadChildrenRequest request = new LoadChildrenRequest();
                request.Url = Constants.DEFAULT_URL;
                LoadChildrenResponse response = gateway.LoadChildren(request);
                return response.Children.Length > 0 ? response.Children : null;
            }
            catch (NavigatorException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null when there are no children, on a PipeException from the pipe transport, or
        /// on a NavigatorException, so a null result does not tell those cases apart.
        /// </summary>
        public static ChildData[] GetChildren(NavigatorServiceGateway gateway, string path)
        {
            try
            {
                LoadChildrenRequest request = new LoadChildrenRequest();
                request.Url = path;

                try
                {
                    LoadChildrenResponse response = gateway.LoadChildren(request);
                    if (response.Children != null && response.Children.Length > 0)
                    {
                        return response.Children;
                    }
                }
                catch (PipeException)
                {
                    return null;
                }

                return null;
            }
            catch (NavigatorException)
            {
                return null;
            }
        }

        /// <summary>
        /// The bare catch swallows every exception type, so null means either a failed call or an
        /// empty context menu.
        /// </summary>
        public static MenuItemData[] GetContextMenuItems(NavigatorServiceGateway gateway, string path)
        {
            try
            {
                LoadMenuRequest request = new LoadMenuRequest { Url = path, Type = LoadMenuRequest.MenuType.Context };

                LoadMenuResponse response = gateway.LoadMenu(request);
                if (response.Items != null && response.Items.Length > 0)
                {
                    return response.Items;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Uses the caller's gateway and leaves its lifetime to the caller.
        /// </summary>
        public static void ExecuteMenuItem(NavigatorServiceGateway gateway, string url, string frameUrl, string id, IntPtr hwndOwner)
        {
            try
            {
                gateway.ExecuteCommand(id, url, frameUrl, hwndOwner);
            }
            catch (NavigatorException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds its own gateway from Application.Current.Properties["NavigatorId"] and disposes
        /// it in the finally block, so it needs no shared gateway. If that property is missing or
        /// is not a string, null is passed as the id.
        /// </summary>
        public static void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner)
        {
            NavigatorServiceGateway gateway = new NavigatorServiceGateway(Application.Current.Properties["NavigatorId"] as string);
            try
            {
                gateway.ExecuteCommand(id, url, frameUrl, hwndOwner);
            }
            catch (NavigatorException ex)
            {
                throw ex;
            }
            finally
            {
                gateway.Dispose();
            }
        }

        public static void ActivateWindow(NavigatorServiceGateway gateway, string url, IntPtr hwnd)
        {
            IntPtr hwndOwnerPrevious;
            // The previous owner handle returned by the service is discarded.
            gateway.ActivateWindow(url, hwnd, out hwndOwnerPrevious);
        }

        /// <summary>
        /// False covers both a negative answer from the service and a NavigatorException.
        /// </summary>
        public static bool CheckDataProvider(NavigatorServiceGateway gateway, string path)
        {
            try
            {
                CheckDataProviderRequest request = new CheckDataProviderRequest();
                request.Url = path;                
                return gateway.CheckDataProvider(request);
            }
            catch (NavigatorException)
            {
                return false;
            }
        }

        public static bool RegisterWindow(NavigatorServiceGateway gateway, string path, IntPtr hWnd, bool isDeregister, bool hideDocument, string iconType, bool isChangeContext)
        {
            // With no gateway, the method returns false without building a request.
            if(gateway == null)
            {
                return false;
            }

            try
            {
                // The same call registers or unregisters, depending on Unregister. State is always
                // true and OpenDateTime is local time. Primary is true for a shown document and
                // null, not false, for a hidden one.
                RegisterWindowRequest request = new RegisterWindowRequest
                                                {
                                                    Item = new WindowData
                                                    {
                                                        Url = path,
                                                        Hwnd = hWnd,
                                                        State = true,
                                                        OpenDateTime = DateTime.Now,
                                                        HideDocument = hideDocument,
                                                        Primary = !hideDocument ? true : (bool?)null,
                                                        Icon = iconType
                                                    },
                                                    Unregister = isDeregister,
                                                    IsChangeContext = isChangeContext
                                                };
                gateway.RegisterWindow(request);
                // True only means the call returned without a NavigatorException.
                return true;
            }
            catch (NavigatorException)
            {
                return false;
            }
        }

        public static void ShowDesktop(NavigatorServiceGateway gateway)
        {
            try
            {
                gateway.ActivateDesktop();
            }
            catch (NavigatorException)
            {
                return;
            }
        }

        public static IEnumerable<WindowData> GetOpenWindows(NavigatorServiceGateway gateway)
        {
            try
            {
                LoadOpenWindowListResponse response = gateway.LoadOpenWindowList();
                if (response.Windows != null)
                {
                    // Drops desktop-context entries and entries whose State is false. Where is
                    // deferred, so the filter runs over the response array when the caller
                    // enumerates the result.
                    return response.Windows.Where(item => item.Url != Constants.DESKTOP_CONTEXT && item.State);
                }

                return null;
            }
            catch (NavigatorException)
            {
                return null;
            }
        }

        public static IEnumerable<WindowData> GetDesktopOpenWindows(NavigatorServiceGateway gateway)
        {
            try
            {
                LoadOpenWindowListResponse response = gateway.LoadOpenWindowList();
                if (response.Windows != null)
                {
                    // Same as GetOpenWindows, but entries with State false are kept.
                    return response.Windows.Where(item => item.Url != Constants.DESKTOP_CONTEXT);
                }

                return null;
            }
            catch (NavigatorException)
            {
                return null;
            }
        }

        public static WindowData[] FindWindow(NavigatorServiceGateway gateway, IntPtr hwnd, string url)
        {
            try
            {
                FindWindowRequest request = new FindWindowRequest
                {
                    Hwnd = hwnd,
                    Url = url                    
                };
                
                FindWindowResponse response = gateway.FindWindow(request);
                // A null response gives null; otherwise Windows is returned as is and may itself
                // be null or empty.
                return response == null ? null : response.Windows;
            }
            catch (NavigatorException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a dictionary keyed by icon ID. Null icons are skipped, and for a duplicate ID the
        /// first icon wins. A null Item array gives an empty dictionary, while a NavigatorException
        /// gives null.
        /// </summary>
        public static Dictionary<string, IconData> GetAdminItems(NavigatorServiceGateway gateway)
        {
            try
            {
                Dictionary<string, IconData> dict = new Dictionary<string, IconData>();
                LoadAdminIconDataRequest request = new LoadAdminIconDataRequest();
                LoadAdminIconDataResponse response = gateway.LoadAdminIconData(request);

                if (response.Item != null)
                {
                    System.Diagnostics.Trace.WriteLine("*NAVIGATOR - ADMIN*LoadAdminIconDataResponse Length: " + response.Item.Length);
                    foreach(IconData icon in response.Item)
                    {
                        if(icon != null)
                        {
                            if(!dict.ContainsKey(icon.ID))
                            {
                                dict.Add(icon.ID, icon);
                            }
                        }
                    }
                }

                return dict;
            }
            catch (NavigatorException ex)
            {
                System.Diagnostics.Trace.WriteLine("*NAVIGATOR - ADMIN*GetAdminItems Exception: " + ex.Message);
                return null;
            }
        }

        public static ChildData GetItem(NavigatorServiceGateway gateway, string path)
        {
            try
            {
                LoadItemRequest request = new LoadItemRequest();
                request.Url = path;
                
                LoadItemResponse response = gateway.LoadItem(request);

                return response.Item;
            }
            catch (NavigatorException)
            {
                return null;
            }
        }

        /// <summary>
        /// Falls back to Constants.DEFAULT_NAVIGATOR_HEIGHT when the key or value is missing, when
        /// parsing throws, or when the stored height is NaN or 0.
        /// </summary>
        public static double GetNavigatorHeight()
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(Constants.NAVIGATOR_REGISTRY_KEY, true))
                
                if (rk != null)
                {
                    object settings = rk.GetValue("Settings");
                    double navigatorHeight = Constants.DEFAULT_NAVIGATOR_HEIGHT;
                    if (settings != null)
                    {
                        XElement xml = XElement.Parse(settings.ToString());
                        // The height is read by position as the root's first attribute, which is
                        // the Height attribute written by SaveNavigatorSettings. For example, a
                        // stored value of <Navigator Height="240"><Column>150</Column></Navigator>
                        // gives 240.
                        navigatorHeight = System.Double.Parse(xml.FirstAttribute.Value);

                        if (double.IsNaN(navigatorHeight) || navigatorHeight == 0)
                        {
                            navigatorHeight = Constants.DEFAULT_NAVIGATOR_HEIGHT;
                        }
                    }
                    return navigatorHeight;
                }

                return Constants.DEFAULT_NAVIGATOR_HEIGHT;
            }
            catch (Exception)
            {
                return Constants.DEFAULT_NAVIGATOR_HEIGHT;
            }
        }

        public static void SaveNavigatorSettings(CALBETOColumnBrowserUC navigatorControl)
        {
            try
            {
                IEnumerable<ColumnViewModel> columnViewModels = navigatorControl.items.Items.OfType<ColumnViewModel>();

                // The height is cast to int before it is written, so 240.7 is stored as "240".
                // Each column's width becomes the text of its own Column element.
                XElement xml = new XElement("Navigator", new XAttribute("Height", ((int)navigatorControl.ActualHeight).ToString()),
                columnViewModels.Select(p => new XElement("Column", p.ColumnWidth)));

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(Constants.NAVIGATOR_REGISTRY_KEY, true);
                // The key is created on first save.
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(Constants.NAVIGATOR_REGISTRY_KEY);
                }

                using (rk)
                {
                    rk.SetValue("Settings", xml.ToString(SaveOptions.DisableFormatting), RegistryValueKind.String);
                }
            }
            catch (Exception)
            {
                // Any failure while saving is swallowed, so the previous settings stay unchanged.
                return;
            }
        }

        /// <summary>
        /// Reads the text of every child of the root element as a column width, in stored order.
        /// "NaN" becomes 0, and values are parsed with the invariant culture. When the key or value
        /// is missing, an empty list is still assigned, so the repository always receives a new
        /// list.
        /// </summary>
        public static void LoadNavigatorSettings(ColumnRepository repository)
        {
            List<double> values = new List<double>();

            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(Constants.NAVIGATOR_REGISTRY_KEY, true))
            if (rk != null)
            {
                object settings = rk.GetValue("Settings");
                if (settings != null)
                {
                    XElement xml = XElement.Parse(settings.ToString());
                    List<XElement> columns = xml.Elements().ToList();

                    double columnWidth = -1;

                    foreach (XElement column in columns)
                    {
                        columnWidth = (column.Value == "NaN") ? 0 : double.Parse(column.Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Widths are capped at 800: a stored 950 becomes 800, while 120.5 stays
                        // 120.5.
                        if (columnWidth > 800)
                        {
                            columnWidth = 800; //The column width can only be 800 wide
                        }

                        values.Add(columnWidth);
                    }
                }
            }
            
            repository.ColumnWidthList = values;
        }

        /// <summary>
        /// Frees the GDI bitmap handle created by GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        public static System.Windows.Media.Imaging.BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            // GetHbitmap returns a new GDI handle owned by this method, which the finally block
            // releases even when the conversion throws.
            IntPtr ip = source.GetHbitmap();
            System.Windows.Media.Imaging.BitmapSource bs = null;
            try
            {
                bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(ip);
            }
            return bs;
        }

        #endregion    
    }
}
