/*
 * Shows a picture held either as a byte array or as a file path by binding the image's own Source
 * to whichever of the two properties changed last, passing the value through a replaceable
 * converter. Setting BinaryPath or StringPath runs its change callback, which calls BindValue.
 * BindValue replaces any earlier Source binding, so the property that changed most recently is the
 * one displayed.
 */
using System;
using System.Windows.Data;
using QuariNex.Controls.Wpf.Converters;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOImage.xaml
    /// </summary>
    public partial class CALBETOImage : Image
    {
        public CALBETOImage() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is read only when BindValue runs, so assigning a new converter leaves the current
        /// Source binding unchanged until one of the path properties changes again.
        /// </summary>
        private IValueConverter _converter = new BinaryImageConverter();
        public IValueConverter Converter
        {
            get { return _converter; }
            set { _converter = value; }
        }
        #region BinaryPath
        public static DependencyProperty BinaryPathProperty = DependencyProperty.Register("BinaryPath", typeof(Byte[]), typeof(CALBETOImage), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnBinaryPathChanged)));

        private static void OnBinaryPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOImage calbetoImg = (CALBETOImage)d;
            calbetoImg.BindValue("BinaryPath");
        }

        public Byte[] BinaryPath
        {
            get { return (Byte[])GetValue(BinaryPathProperty); }
            set { SetValue(BinaryPathProperty, value); }
        }
        #endregion BinaryPath

        #region StringPath
        public static DependencyProperty StringPathProperty = DependencyProperty.Register("StringPath", typeof(String), typeof(CALBETOImage), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnStringPathChanged), new CoerceValueCallback(CoerceStringPath)));

        public string StringPath
        {
            get { return (string)GetValue(StringPathProperty); }
            set { SetValue(StringPathProperty, value); }
        }

        private static void OnStringPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOImage calbetoImg = (CALBETOImage)d;
            calbetoImg.BindValue("StringPath");

        }
        /// <summary>
        /// Replaces any path that File.Exists rejects, null included, with an empty string before
        /// it is stored, so the bound converter never receives the path of a missing file.
        /// </summary>
        private static Object CoerceStringPath(DependencyObject d, Object value)
        {
            String path = (String)value;
            if (File.Exists(path) == false)
            {
                return String.Empty;
            }
            return value;
        }
        #endregion StringPath

        /// <summary>
        /// The binding's source is this control itself, so later changes to the named property flow
        /// on to Source through the converter without binding again.
        /// </summary>
        public void BindValue(String propertyName)
        {
            Binding binding = new Binding();
            binding.Source = this;
            binding.Converter = Converter;
            binding.Path = new PropertyPath(propertyName);
            SetBinding(CALBETOImage.SourceProperty, binding);
        }
    }
}
