/*
 * Shows a text message in a dialog whose icon and window title follow the chosen DialogTypes
 * value. DialogContent and DialogType are dependency properties whose change callbacks push values
 * into the content TextBlock and, through SetType, into the dialogIcon image and Title. Both named
 * elements must therefore exist before either property changes. The constructors chain from one
 * argument to three, each later one overriding what the earlier one set, and Buttons falls back to
 * Ok.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Localization.Properties;
using QuariNex.Controls;


namespace QuariNex.Platform.Client.Controls
{
	public partial class MessageDialog : Dialog
	{
		/// <summary>
		/// Defines the dependency property for the <see cref="DialogContent">dialog content field</see>.
		/// </summary>
		public static DependencyProperty DialogContentProperty = DependencyProperty.Register("DialogContent",
			typeof(string),
			typeof(MessageDialog),
			new PropertyMetadata(string.Empty, OnDialogContentChanged));

		/// <summary>
		/// Defines the dependency property for the <see cref="DialogType">dialog type field</see>.
		/// </summary>
		public static DependencyProperty DialogTypeProperty = DependencyProperty.Register("DialogType",
			typeof(DialogTypes),
			typeof(MessageDialog),
			new PropertyMetadata(DialogTypes.Information, OnDialogTypeChanged));

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageDialog"/> class.
		/// </summary>
		/// <param name="dialogContent">Content of the dialog.</param>
		public MessageDialog(string dialogContent)
		{
			// Must come first: the change callbacks write to content and dialogIcon, which stay
			// null until the XAML is loaded.
			this.InitializeComponent();
			// An empty dialogContent equals the registered default and fires no callback, leaving
			// the TextBlock empty as well.
			this.DialogContent = dialogContent;
			this.DialogType = DialogTypes.Information;
			// DialogType already defaults to Information, so the assignment above fires no change
			// callback; calling SetType here fills in the Information icon and title.
			this.SetType(this.DialogType);
			this.Buttons = global::QuariNex.Platform.Client.Common.DialogButtons.Ok;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageDialog"/> class.
		/// </summary>
		/// <param name="dialogContent">Content of the dialog.</param>
		/// <param name="dialogType">Type of the dialog.</param>
		public MessageDialog(string dialogContent, DialogTypes dialogType)
			: this(dialogContent)
		{
			// Any type other than Information fires OnDialogTypeChanged and replaces the icon and
			// title the chained constructor applied.
			this.DialogType = dialogType;
			this.Buttons = global::QuariNex.Platform.Client.Common.DialogButtons.Ok;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageDialog"/> class.
		/// </summary>
		/// <param name="dialogContent">Content of the dialog.</param>
		/// <param name="dialogType">Type of the dialog.</param>
		/// <param name="buttons"> The buttons.</param>
		public MessageDialog(string dialogContent, DialogTypes dialogType, DialogButtons buttons)
			: this(dialogContent, dialogType)
		{
			// Replaces the Ok value set by the chained constructors.
			this.Buttons = buttons;
		}

		/// <summary>
		/// Gets or sets the content of the dialog.
		/// </summary>
		/// <value>The content of the dialog.</value>
		public string DialogContent
		{
			get { return (string)this.GetValue(DialogContentProperty); }
			set { this.SetValue(DialogContentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the type of the dialog.
		/// </summary>
		/// <value>The type of the dialog.</value>
		public DialogTypes DialogType
		{
			get { return (DialogTypes)this.GetValue(DialogTypeProperty); }
			set { this.SetValue(DialogTypeProperty, value); }
		}
        

		/// <summary>
		/// Gets or sets the buttons.
		/// </summary>
		/// <value>The buttons.</value>
		public new DialogButtons Buttons
		{
			get
			{
				// The hiding property only forwards to base.Buttons, so code that holds the dialog
				// as a Dialog reads and writes the same value.
				return (DialogButtons)base.Buttons;
			}
			set
			{
				base.Buttons = (DevExpress.Xpf.Core.DialogButtons)value;
			}
		}

		private static void OnDialogContentChanged(System.Windows.DependencyObject depObj, DependencyPropertyChangedEventArgs e)
		{
			MessageDialog d = depObj as MessageDialog;
			if (d == null)
			{
				return;
			}

			// The value is a string as registered; a null DialogContent clears the text.
			d.content.Text = (string)e.NewValue;
		}

		private static void OnDialogTypeChanged(System.Windows.DependencyObject depObj, DependencyPropertyChangedEventArgs e)
		{
			MessageDialog d = depObj as MessageDialog;
			if (d == null)
			{
				return;
			}

			if (e.NewValue != null)
				d.SetType((DialogTypes)e.NewValue);
		}

		/// <summary>
		/// Sets the type.
		/// </summary>
		/// <param name="type">The type.</param>
		private void SetType(DialogTypes type)
		{
			// Values other than the four listed leave imagePath and title empty: the icon keeps
			// its current source and Title is cleared. For example, Warning loads Warning.png from
			// the Resources folder of the named assembly and uses the warning title.
			string imagePath = string.Empty;
			string title = string.Empty;

			if (type == DialogTypes.Error)
			{
				imagePath = "/QuariNex.Platform.Client.Controls;Component/Resources/Error.png";
				title = QuariNex.Platform.Localization.Properties.Resources.MessageBox_Title_Error;

			}
			else if (type == DialogTypes.Information)
			{
				imagePath = "/QuariNex.Platform.Client.Controls;Component/Resources/Information.png";
				title = QuariNex.Platform.Localization.Properties.Resources.MessageBox_Title_Information;

			}
			else if (type == DialogTypes.Question)
			{
				imagePath = "/QuariNex.Platform.Client.Controls;Component/Resources/Question.png";
				title = QuariNex.Platform.Localization.Properties.Resources.MessageBox_Title_Question;
			}
			else if (type == DialogTypes.Warning)
			{
				imagePath = "/QuariNex.Platform.Client.Controls;Component/Resources/Warning.png";
				title = QuariNex.Platform.Localization.Properties.Resources.MessageBox_Title_Warning;
			}

			if (!string.IsNullOrEmpty(imagePath))
			{
				dialogIcon.Source = new BitmapImage(new System.Uri(imagePath, System.UriKind.Relative));
			}

			this.Title = title;
		}
	}
}
