/*
 * Places an externally supplied Slider into the grid when the control loads, and binds the caption
 * text to the Caption property plus the slider's current value. Slider must be assigned before
 * Loaded fires and before either end text is read, since both paths use it without a null check.
 */
using System.Windows.Data;

namespace QuariNex.Controls.Wpf {

    /// <summary>
    /// Interaktionslogik für CALBETOSlider.xaml
    /// </summary>
    public partial class CALBETOSlider {

        private string textBeforeSlider;
        private string textAfterSlider;

        public string Caption { get; set; }

        /// <summary>
        /// Returns the stored text, or the slider's Minimum as text when it is null or empty.
        /// </summary>
        public string TextBeforeSlider {
            get {
                if (!string.IsNullOrEmpty(textBeforeSlider)) {
                    return textBeforeSlider;
                }
                else {
                    return Slider.Minimum.ToString();
                }
            }

            set {
                textBeforeSlider = value;
            }
        }

        /// <summary>
        /// Same fallback as TextBeforeSlider, using the slider's Maximum instead.
        /// </summary>
        public string TextAfterSlider {
            set {
                textAfterSlider = value;
            }
            get {
                if (!string.IsNullOrEmpty(textAfterSlider)) {
                    return textAfterSlider;
                }
                else {
                    return Slider.Maximum.ToString();

                }
            }
        }

        public System.Windows.Controls.Slider Slider { get; set; }


        public CALBETOSlider() {
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(CALBETOSlider_Loaded);
        }

        private void CALBETOSlider_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            Slider.Name = "slider";
            // Row 1, column 1 is the star-sized middle cell under the caption row.
            Slider.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
            Slider.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);
            if (!SliderGrid.Children.Contains(Slider)) {
                SliderGrid.Children.Add(Slider);
            }

            MultiBinding converterBinding = new MultiBinding();
            converterBinding.Mode = BindingMode.TwoWay;
            converterBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // With Caption "Volume" and Value 7.4 the caption reads "Volume (07 %)"; the value is
            // rounded and padded to two digits, not scaled.
            converterBinding.StringFormat = "{0} ({1:00} %)";

            Binding binding = new Binding();
            binding.Source = Slider;
            binding.Path = new System.Windows.PropertyPath("Value");

            Binding bindingCaption = new Binding();
            bindingCaption.Source = this;
            bindingCaption.Path = new System.Windows.PropertyPath("Caption");

            // The order of adding sets the format slots: Caption fills {0} and the slider value
            // fills {1}.
            converterBinding.Bindings.Add(bindingCaption);
            converterBinding.Bindings.Add(binding);

            System.Windows.Data.BindingOperations.SetBinding(CaptionTxtBlock, System.Windows.Controls.TextBlock.TextProperty, converterBinding);
        }
    }
}
