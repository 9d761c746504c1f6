/*
 * Wraps a hosted Windows Forms browser with a toolbar of Back, Forward, Go and Clear buttons and
 * an editable address box whose drop-down keeps visited addresses. Every navigation goes through
 * the BrowserAddress setter, which navigates and records the address once. Pressing Enter in the
 * address box, clicking Go and closing the drop-down all feed that setter. The browser's Navigated
 * event writes the final URL back into the address text, so after each navigation the box shows
 * the page actually loaded.
 */
using System;
using System.Linq;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
  /// <summary>
  /// Interaction logic for CALBETOWebBrowser.xaml
  /// </summary>
  public partial class CALBETOWebBrowser : UserControl
  {
    #region Constructors

    public CALBETOWebBrowser()
    {
      InitializeComponent();
      this.SizeChanged += new SizeChangedEventHandler(CALBETOWebBrowser_SizeChanged);
      webBrowser.WebPageBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(WebPageBrowser_Navigated);
      txtAddress.KeyUp += new KeyEventHandler(txtAddress_KeyUp);
      txtAddress.DropDownClosed += new EventHandler(txtAddress_DropDownClosed);
    }

    private void txtAddress_DropDownClosed(object sender, EventArgs e)
    {
      // Closing the drop-down navigates to whatever text the box holds, which is the picked
      // history entry when one was chosen.
      BrowserAddress = txtAddress.Text;
    }

    private void txtAddress_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        BrowserAddress = WebAddress;
      }
    }

    private void WebPageBrowser_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
    {
      WebAddress = e.Url.ToString();
    }

    private void CALBETOWebBrowser_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // The browser host sits below a 30-pixel toolbar row, so it gets the control's height minus
      // 30. For an ActualHeight of 430.6, the rounded 431 gives 401. A height of zero, as before
      // first layout, is skipped.
      if (ActualHeight != 0)
      {
        webBrowser.Height = (int)Math.Round(ActualHeight, 0) - 30;
      }
    }

    private void Previous_Click(object sender, RoutedEventArgs e)
    {
      if (webBrowser.WebPageBrowser.CanGoBack)
      {
        webBrowser.WebPageBrowser.GoBack();

      }

    }

    private void Next_Click(object sender, RoutedEventArgs e)
    {
      if (webBrowser.WebPageBrowser.CanGoForward)
      {
        webBrowser.WebPageBrowser.GoForward();

      }
    }
    #endregion

    #region Properties
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string WebAddress
    {
      get { return txtAddress.Text; }
      set { txtAddress.Text = value; }
    }

    public string BrowserAddress
    {
      get { return webBrowser.WebPageBrowser.Url.ToString(); }
      set
      {
        try
        {
          string tmpUrl = value;
          webBrowser.WebPageBrowser.Navigate(tmpUrl);
          // Only addresses not already in the drop-down are added, so repeated visits keep one
          // entry.
          if (!txtAddress.Items.Contains(tmpUrl))
          {
            txtAddress.Items.Add(tmpUrl);
          }
        }
        catch (UriFormatException uriEx)
        {
          MessageBox.Show(uriEx.Message);
        }
      }
    }
    #endregion

    private void BtnGo_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // initiates the retrieval from the Web address entered
        if (WebAddress.Trim() != string.Empty)
        {
          BrowserAddress = WebAddress;
        }
      }
      catch (System.Net.WebException wexc)
      {
        MessageBox.Show(wexc.Message);
      }
    }

    private void BtnClear_Click(object sender, RoutedEventArgs e)
    {
      txtAddress.Items.Clear();
    }
  }
}
