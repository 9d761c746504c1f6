/*
 * Gives a ribbon bar edit item combo-box editor settings and exposes the settings' items, display
 * member and value member directly on the item. Setting Command to an IRibbonCommand passes its
 * CmdCommand to the RibbonXMLComboBox, which initialises against this item. Other commands are
 * only stored. Image alignment, image string and image source are dependency properties so they
 * can be bound.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.Editors.Settings;
using System.Collections;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonComboBox : BarEditItem
    {
        private RibbonXMLComboBox _XMLItem;
        private ICommand _ICommand;
        public RibbonXMLComboBox XMLItem
        {
            get
            {
                return this._XMLItem;
            }
            set
            {
                this._XMLItem = value;
            }
        }



        public HorizontalAlignment ImageAlignment
        {
            get { return (HorizontalAlignment)GetValue(ImageAlignmentProperty); }
            set { SetValue(ImageAlignmentProperty, value); }
        }

        /// <summary>
        /// Defaults to Left when no value is set.
        /// </summary>
        public static readonly DependencyProperty ImageAlignmentProperty =
            DependencyProperty.Register("ImageAlignment", typeof(HorizontalAlignment), typeof(RibbonComboBox), new PropertyMetadata(HorizontalAlignment.Left));

        /// <summary>
        /// A single settings instance backs EditSettings, Items, DisplayMember and ValueMember, so
        /// all of them act on the same editor.
        /// </summary>
        private ComboBoxEditSettings cbSettings = new ComboBoxEditSettings();
        public RibbonComboBox()
        {
            this.EditSettings = this.cbSettings;
            // Renders the selected value with the same item template as the drop-down entries.
            this.cbSettings.ApplyItemTemplateToSelectedItem = true;
            // Created here so Init has a target even when Command is set right after construction.
            this._XMLItem = new RibbonXMLComboBox();
        }

        private void Init(IRibbonCmdCommand command)
        {
            // Hands this control and the command to the XML item, which does the actual setup.
            this._XMLItem.Init(this, command);
        }

        public ICommand Command
        {
            get
            {
                return this._ICommand;
            }
            set
            {
                // The value is stored before the type check, so a non-ribbon command or null is
                // kept but triggers no initialisation. Each assignment of an IRibbonCommand runs
                // Init again.
                this._ICommand = value;
                IRibbonCommand ribbonCommand = this._ICommand as IRibbonCommand;
                if (ribbonCommand != null)
                    this.Init(ribbonCommand.CmdCommand);
            }
        }

        public IList Items
        {
            get
            {
                // Returns the settings' own list, so adding to it changes the combo entries
                // directly.
                return this.cbSettings.Items;
            }
        }

        public string DisplayMember
        {
            get
            {
                return this.cbSettings.DisplayMember;
            }
            set
            {
                this.cbSettings.DisplayMember = value;
            }
        }
        public string ValueMember
        {
            get
            {
                return this.cbSettings.ValueMember;
            }
            set
            {
                this.cbSettings.ValueMember = value;
            }
        }

        public string ImageString
        {
            get { return (string)GetValue(ImageStringProperty); }
            set { SetValue(ImageStringProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string.
        /// </summary>
        public static readonly DependencyProperty ImageStringProperty =
            DependencyProperty.Register("ImageString", typeof(string), typeof(RibbonComboBox),
            new PropertyMetadata("", new PropertyChangedCallback(OnImageStringChanged)));

        private static void OnImageStringChanged(
            DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }


        public BitmapImage ComboboxImageSource
        {
            get { return (BitmapImage)GetValue(ComboboxImageSourceProperty); }
            set { SetValue(ComboboxImageSourceProperty, value); }
        }

        /// <summary>
        /// Defaults to null, meaning no image.
        /// </summary>
        public static readonly DependencyProperty ComboboxImageSourceProperty =
                        DependencyProperty.Register("ComboboxImageSource", typeof(BitmapImage), typeof(RibbonComboBox), new PropertyMetadata(null));



    }

}
