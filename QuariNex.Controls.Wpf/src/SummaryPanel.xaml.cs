/*
 * Holds a linked value's link status and spreadsheet location as dependency properties that
 * bindings and styles can reach. The location is made up of the file path, file name, sheet and
 * cell, and the panel also stores an icon type and a text width. None of the properties has a
 * change callback, so the setters only store values and nothing in this class reacts to them. The
 * constructor loads the XAML layout and then marks the panel as linked.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public partial class SummaryPanel : UserControl
    {
        /// <summary>
        /// Registered under the name IsLinked, which bindings and XAML must use, although the field
        /// is named LinkedProperty. No default is given, so the bool starts at false until the
        /// constructor sets it.
        /// </summary>
        public static readonly DependencyProperty LinkedProperty = DependencyProperty.Register(
            "IsLinked",
            typeof(bool),
            typeof(SummaryPanel), new UIPropertyMetadata());

        /// <summary>
        /// ExcelPath and ExcelFileName are stored separately; neither is derived from the other
        /// here.
        /// </summary>
        public static readonly DependencyProperty ExcelPathProperty = DependencyProperty.Register(
            "ExcelPath",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata());

        public static readonly DependencyProperty ExcelFileNameProperty = DependencyProperty.Register(
            "ExcelFileName",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata());

        public static readonly DependencyProperty ExcelSheetProperty = DependencyProperty.Register(
            "ExcelSheet",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata());

        public static readonly DependencyProperty ExcelCellProperty = DependencyProperty.Register(
            "ExcelCell",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata());

        /// <summary>
        /// IconType is a free string; no set of allowed values is checked here.
        /// </summary>
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register(
            "IconType",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata());

        /// <summary>
        /// The width is kept as a string with default 115, so a consumer must parse it; it is not a
        /// double.
        /// </summary>
        public static readonly DependencyProperty TextWidthProperty = DependencyProperty.Register(
            "TextWidth",
            typeof(string),
            typeof(SummaryPanel), new UIPropertyMetadata("115"));

        /// <summary>
        /// constructor
        /// </summary>
        public SummaryPanel()
        {
            this.InitializeComponent();
            // Set as a local value after InitializeComponent, so it outranks style setters; only a
            // binding or a later assignment replaces it.
            IsLinked = true;
        }

        /// <summary>
        /// excel link is valid
        /// </summary>
        public bool IsLinked
        {
            get
            {
                return (bool)GetValue(LinkedProperty);
            }
            set
            {
                SetValue(LinkedProperty, value);
            }
        }

        /// <summary>
        /// path of the excel file
        /// </summary>
        public string ExcelPath
        {
            get
            {
                return (string)GetValue(ExcelPathProperty);
            }
            set
            {
                SetValue(ExcelPathProperty, value);
            }
        }

        /// <summary>
        /// excel file name
        /// </summary>
        public string ExcelFileName
        {
            get
            {
                return (string)GetValue(ExcelFileNameProperty);
            }
            set
            {
                SetValue(ExcelFileNameProperty, value);
            }
        }

        /// <summary>
        /// sheet name
        /// </summary>
        public string ExcelSheet
        {
            get
            {
                return (string)GetValue(ExcelSheetProperty);
            }
            set
            {
                SetValue(ExcelSheetProperty, value);
            }
        }

        /// <summary>
        /// excel cell name
        /// </summary>
        public string ExcelCell
        {
            get
            {
                return (string)GetValue(ExcelCellProperty);
            }
            set
            {
                SetValue(ExcelCellProperty, value);
            }
        }

        public string IconType
        {
            get
            {
                return (string)GetValue(IconTypeProperty);
            }
            set
            {
                SetValue(IconTypeProperty, value);
            }
        }

        public string TextWidth
        {
            get
            {
                return (string)GetValue(TextWidthProperty);
            }
            set
            {
                SetValue(TextWidthProperty, value);
            }
        }
    }
}
