/*
 * Shows the installed font families in a drop-down and keeps a SelectedFont dependency property in
 * step with the combo box selection in both directions, raising FontSelectionChanged when an item
 * is picked. Once the template is applied, up to three named parts are wired: a left press on the
 * border toggles the drop-down, opening the popup sets IsHighlightSelected, and the first mouse
 * move over an item in the stack panel clears it. The back-and-forth between SelectedItem and
 * SelectedFont ends because the SelectedFont setter skips equal values.
 */
using QuariNex.Controls.Wpf.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 字体选择列表控件
    /// </summary>
    public class CALBETOFontSelectionList : ComboBox
    {
        private Popup popupFont;

        #region 构造函数

        static CALBETOFontSelectionList()
        {
            // Points the default style key at this type, so the style defined for it supplies the
            // template and the named parts looked up in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CALBETOFontSelectionList),
                new FrameworkPropertyMetadata(typeof(CALBETOFontSelectionList)));
        }

        public CALBETOFontSelectionList()
        {
            this.ItemsSource = Fonts.SystemFontFamilies;
            this.SelectionChanged += new SelectionChangedEventHandler(CALBETOFontSelectionList_SelectionChanged);
        }

        private void CALBETOFontSelectionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared; SelectedFont then keeps its
            // previous font and FontSelectionChanged is not raised.
            FontFamily ff = this.SelectedItem as FontFamily;
            if(ff != null)
            {
                this.SelectedFont = ff;
                if (this.FontSelectionChanged != null)
                {
                    this.FontSelectionChanged(this, e);
                }
            }             
        }
        #endregion

        #region OnApplyTemplate

        public override void OnApplyTemplate()
        {
            VirtualizingStackPanel stackPanel = this.GetTemplateChild("spFonts") as VirtualizingStackPanel;
            if (stackPanel != null)
            {
                stackPanel.MouseMove += new MouseEventHandler(stackPanel_MouseMove);
            }

            Border bFonts = this.GetTemplateChild("border") as Border;
            if (bFonts != null)
            {
                bFonts.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(border_PreviewMouseLeftButtonDown);
            }

            this.popupFont = this.GetTemplateChild("puFonts") as Popup;
            if (popupFont != null)
            {
                popupFont.Opened += new EventHandler(popupFont_Opened);
            }
            
            base.OnApplyTemplate();
        }

        #endregion

        private void border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.popupFont != null && this.IsEnabled)
            {
                // Toggling on the preview press lets a click anywhere on the border open the list,
                // or close it while it is open; nothing happens if the popup part was not found or
                // the control is disabled.
                this.IsDropDownOpen = !this.IsDropDownOpen;
            }
        }

        private void stackPanel_MouseMove(object sender, MouseEventArgs e)
        {            
            // Only the first move over an item after the popup opens does any work; once the flag
            // is false, the item lookup is skipped.
            if (this.IsHighlightSelected)
            {
                ComboBoxItem cbItem = VisualHelper.FindVisualParent<ComboBoxItem>(e.OriginalSource as DependencyObject);
                if (cbItem != null)
                {
                    this.IsHighlightSelected = false;
                }
            }
        }

        private void popupFont_Opened(object sender, EventArgs e)
        {            
            this.IsHighlightSelected = true;            
        }        

        #region 依赖属性

        public bool IsHighlightSelected
        {
            get { return (bool)GetValue(IsHighlightSelectedProperty); }
            set { SetValue(IsHighlightSelectedProperty, value); }
        }

        public FontFamily SelectedFont
        {
            get
            {
                return (FontFamily)GetValue(SelectedFontProperty);
            }
            set
            {
                // The equality check stops the round trip: setting SelectedItem raises
                // SelectionChanged, whose handler assigns the same font back here, and that
                // assignment now writes nothing.
                if (this.SelectedFont != value)
                {
                    SetValue(SelectedFontProperty, value);
                    this.SelectedItem = value;
                }
            }
        }

        #region Events

        public event SelectionChangedEventHandler FontSelectionChanged;

        #endregion Events

        public static readonly DependencyProperty IsHighlightSelectedProperty =
           DependencyProperty.Register("IsHighlightSelected", typeof(bool),
           typeof(CALBETOFontSelectionList),
           new UIPropertyMetadata(true));

        /// <summary>
        /// The Tahoma default is only metadata, and WPF does not call OnSelectedFontChanged for a
        /// default value, so SelectedItem stays unset until SelectedFont is assigned or an item is
        /// selected.
        /// </summary>
        public static readonly DependencyProperty SelectedFontProperty =
           DependencyProperty.Register("SelectedFont", typeof(FontFamily),
           typeof(CALBETOFontSelectionList),
           new UIPropertyMetadata(
               new FontFamily("Tahoma"), OnSelectedFontChanged));

        /// <summary>
        /// Runs for every effective change, including bindings and styles that bypass the CLR
        /// setter, and pushes the new font into the combo box selection.
        /// </summary>
        private static void OnSelectedFontChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOFontSelectionList list = d as CALBETOFontSelectionList;
            if (list != null)
            {
                list.SelectedItem = e.NewValue;
            }
        }

        #endregion
    }
}
