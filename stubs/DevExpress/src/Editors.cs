// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.Editors, .Editors.Settings and
// .Office.UI, only the members the project uses. Text editors show a plain TextBox whose text is
// the edit value; the other editors keep their values.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(RoutedEvent routedEvent, object source, object value)
            : base(routedEvent, source)
        {
            Value = value;
            IsValid = true;
            ErrorType = ErrorType.Default;
        }

        public object Value { get; private set; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    /// <summary>
    /// BaseEdit sets no template. The check, list, track bar and color editors add none either, so
    /// they draw nothing, while DevExpress draws each of them.
    /// </summary>
    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseEdit),
            new PropertyMetadata(false, (d, e) => ((BaseEdit)d).OnIsReadOnlyChanged()));

        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }
        public bool HasValidationError { get; protected set; }

        public event EditValueChangedEventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            if (EditValueChanged != null)
                EditValueChanged(this, new EditValueChangedEventArgs(oldValue, newValue));
        }

        protected virtual void OnIsReadOnlyChanged() { }
    }

    public class TextEditBase : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextEditBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEditBase)d).OnTextChanged((string)e.NewValue)));

        private bool _syncing;

        public TextEditBase()
        {
            var box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new Binding("Text") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            box.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("IsReadOnly") { RelativeSource = RelativeSource.TemplatedParent });
            // Every text editor and its subclasses draw as a single TextBox, with no buttons,
            // dropdown, calendar or mask. Typed text becomes the EditValue as a string.
            Template = new ControlTemplate(GetType()) { VisualTree = box };
        }

        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

        private void OnTextChanged(string text)
        {
            if (_syncing)
                return;
            _syncing = true;
            try { EditValue = ValidateText(text) ? (object)text : EditValue; }
            finally { _syncing = false; }
        }

        protected virtual bool ValidateText(string text)
        {
            return true;
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!_syncing)
            {
                _syncing = true;
                try { Text = newValue == null ? null : newValue.ToString(); }
                finally { _syncing = false; }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    /// <summary>A text editor that asks its Validate handlers before it takes a typed value.</summary>
    public class TextEdit : TextEditBase
    {
        public static readonly RoutedEvent ValidateEvent = EventManager.RegisterRoutedEvent("Validate", RoutingStrategy.Direct, typeof(ValidationEventHandler), typeof(TextEdit));

        public event ValidationEventHandler Validate
        {
            add { AddHandler(ValidateEvent, value); }
            remove { RemoveHandler(ValidateEvent, value); }
        }

        protected override bool ValidateText(string text)
        {
            var args = new ValidationEventArgs(ValidateEvent, this, text);
            RaiseEvent(args);
            HasValidationError = !args.IsValid;
            // A rejected value only sets the tooltip to the error content. DevExpress also marks
            // the editor with its error icon.
            ToolTip = args.IsValid ? null : args.ErrorContent;
            return args.IsValid;
        }
    }

    public class ButtonEdit : TextEdit { }

    public class PopupBaseEdit : ButtonEdit
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupBaseEdit), new PropertyMetadata(false));

        public bool IsPopupOpen { get { return (bool)GetValue(IsPopupOpenProperty); } set { SetValue(IsPopupOpenProperty, value); } }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ImmediatePopupProperty = DependencyProperty.Register("ImmediatePopup", typeof(bool), typeof(LookUpEditBase), new PropertyMetadata(false));
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(LookUpEditBase),
            new PropertyMetadata(true, (d, e) => ((LookUpEditBase)d).OnIsTextEditableChanged()));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LookUpEditBase), new PropertyMetadata(null));

        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();

        public bool ImmediatePopup { get { return (bool)GetValue(ImmediatePopupProperty); } set { SetValue(ImmediatePopupProperty, value); } }
        public bool IsTextEditable { get { return (bool)GetValue(IsTextEditableProperty); } set { SetValue(IsTextEditableProperty, value); } }
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public IList Items { get { return _items; } }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        protected virtual void OnIsTextEditableChanged() { }
    }

    public class ComboBoxEdit : LookUpEditBase { }

    public class ComboBoxEditItem : ListBoxItem { }

    public class DateEdit : PopupBaseEdit
    {
        public bool ShowWeekNumbers { get; set; }
    }

    /// <summary>
    /// The text shows in a plain TextBox, so typed characters are visible, unlike DevExpress, which
    /// masks them.
    /// </summary>
    public class PasswordBoxEdit : TextEditBase { }

    /// <summary>
    /// IsChecked is not tied to EditValue here. In DevExpress, EditValue follows the check state.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
    }

    public class ListBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ListBoxEdit), new PropertyMetadata(null));

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
    }

    public class TrackBarEdit : BaseEdit
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(TrackBarEdit), new PropertyMetadata(0d));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(TrackBarEdit), new PropertyMetadata(10d));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(TrackBarEdit),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TrackBarEdit)d).EditValue = e.NewValue));

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
    }

    /// <summary>Shows an image; its menu (a popup of tool buttons) opens on ShowMenu.</summary>
    public class ImageEdit : BaseEdit
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ImageEdit)d).EditValue = e.NewValue));
        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(ImageEdit), new PropertyMetadata(Stretch.Uniform));
        public static readonly DependencyProperty ShowMenuProperty = DependencyProperty.Register("ShowMenu", typeof(bool), typeof(ImageEdit), new PropertyMetadata(true));

        public ImageEdit()
        {
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding("Source") { RelativeSource = RelativeSource.TemplatedParent });
            image.SetBinding(Image.StretchProperty, new Binding("Stretch") { RelativeSource = RelativeSource.TemplatedParent });
            Template = new ControlTemplate(GetType()) { VisualTree = image };
            // The menu popup starts as an empty row and stays that way unless a subclass fills it.
            // DevExpress fills its image menu with its own buttons.
            MenuPopup = new Popup { PlacementTarget = this, StaysOpen = false, Child = new StackPanel { Orientation = Orientation.Horizontal } };
        }

        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        public Stretch Stretch { get { return (Stretch)GetValue(StretchProperty); } set { SetValue(StretchProperty, value); } }
        public bool ShowMenu { get { return (bool)GetValue(ShowMenuProperty); } set { SetValue(ShowMenuProperty, value); } }
        public Popup MenuPopup { get; private set; }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (ShowMenu)
                InitMenuPopup();
        }

        protected virtual void InitMenuPopup()
        {
            MenuPopup.IsOpen = true;
        }

        public void Clear()
        {
            Source = null;
        }
    }

    public class ImageEditToolButton : Button { }

    public class ButtonInfo : FrameworkContentElement
    {
        public object Content { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }
    }

    public class ColorEdit : BaseEdit
    {
        public static readonly DependencyProperty DefaultColorProperty = DependencyProperty.Register("DefaultColor", typeof(Color), typeof(ColorEdit), new PropertyMetadata(Colors.Black));

        public Color DefaultColor { get { return (Color)GetValue(DefaultColorProperty); } set { SetValue(DefaultColorProperty, value); } }
        public object DefaultColorButtonContent { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Validation
{
    public enum ValidationErrorType { None, Default, Critical }
}

namespace DevExpress.Xpf.Editors.Internal
{
    public interface IEditorOwner { }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : DependencyObject { }

    public class ComboBoxEditSettings : BaseEditSettings
    {
        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public IList Items { get { return _items; } }
        public bool ApplyItemTemplateToSelectedItem { get; set; }
    }

    public class CheckEditSettings : BaseEditSettings
    {
        public bool AllowNullInput { get; set; }
        public object Content { get; set; }
    }
}

namespace DevExpress.Xpf.Office.UI
{
    /// <summary>A combo box of the installed font families.</summary>
    public class FontComboBoxEditSettings : DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings
    {
        public FontComboBoxEditSettings()
        {
            ItemsSource = Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n).ToList();
        }
    }
}
