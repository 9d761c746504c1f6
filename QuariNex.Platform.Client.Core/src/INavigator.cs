using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Platform.Client.Core 
{
  /// <summary>
  /// Defines common behaviour for application navigator.
  /// </summary>
  public interface INavigator
  {
    /// <summary>
    /// Addresed when navigator button is clicked (expands/collapes navbar).
    /// </summary>
    event RoutedPropertyChangedEventHandler<bool> OnNavigatorButtonClicked;

    /// <summary>
    /// Addresed when user calls opened windows list
    /// </summary>
    event RoutedEventHandler OnOpenedElementsShow;

    /// <summary>
    /// Addresed when user closes opened windows list
    /// </summary>
    event RoutedEventHandler OpenedElementsClose;

    /// <summary>
    /// Addressed when admin menu is closed
    /// </summary>
    event RoutedEventHandler OnAdminDialogClose;

    /// <summary>
    /// Toggles opened windows list view
    /// </summary>
    void ShowOpenedElementsView();

    /// <summary>
    /// Collapses opened windows view and shows the desktop
    /// </summary>
    void ShowDesktop();

    string ServiceId { get; set; }

    /// <summary>
    /// Registers the opened window within supplied parameters. If window with same Url and hWnd was already registered moves a window handle to the top of the window list (to implement MRU)
    /// </summary>
    /// <param name="Url">Unique URL for current window</param>
    /// <param name="hWnd">Window handle</param>
    void RegisterWindow(string Url, System.IntPtr hWnd);
    
    /// <summary>
    /// Admin dialog visual part to be shown.
    /// </summary>
    FrameworkElement AdminDialog { get; }
    
    /// <summary>
    /// Shows admin menu dialog
    /// </summary>
    void ShowAdminDialog();

    /// <summary>
    /// Shows help modal dialog 
    /// </summary>
    void ShowHelpDialog();

    /// <summary>
    /// Shows opened elements control
    /// </summary>
    void ShowOpenedElementsControl();

    /// <summary>
    /// Hides opened elements control
    /// </summary>
    void CloseOpenedElementsControl();

    /// <summary>
    /// Moves to next element in opened elements control
    /// </summary>
    void MoveToNextOpenedElement();

    /// <summary>
    /// Enters the selected element in opened elements control. If selected element does not exist opens first one.
    /// </summary>
    void OpenSelectedOpenedElement();

    /// <summary>
    /// Sets visibility of navigator control
    /// </summary>
    /// <param name="IsVisible"></param>
    void SetNavigatorVisibility(bool IsVisible);

    /// <summary>
    /// Changes Passed context Key and navigates to that context 
    /// </summary>
    /// <param name="newContext"></param>
    void ChangeNavigatorContext(string newContext);
  }
}
