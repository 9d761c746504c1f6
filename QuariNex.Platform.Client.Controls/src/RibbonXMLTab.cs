/*
 * A plain holder for a ribbon tab's key, caption and visibility text, which Init applies to a
 * DevExpress RibbonTab; a null control is ignored.
 */
using System;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;



namespace QuariNex.Platform.Client.Controls
{
    public class RibbonXMLTab
    {
        #region Properties

        public string XKey { get; set; }

        public string IsTabVisible { get; set; }

        public string Label { get; set; }

        
        #endregion

        #region Public Methods
        public void Init(RibbonTab control)
        {
            if (control != null)
            {
                //Caption
                control.Caption = Label;

                //key
                control.Key = this.XKey;

                // IsTabVisible is text. Null or empty means visible; otherwise Convert.ToBoolean
                // parses it, so "False" hides the tab and text other than true or false throws
                // FormatException.
                if (!string.IsNullOrEmpty(IsTabVisible) && !Convert.ToBoolean(IsTabVisible))
                {
                    control.IsVisible = false;
                }
                else
                {
                    control.IsVisible = true;
                }
            }
        }
        #endregion
    }


}
