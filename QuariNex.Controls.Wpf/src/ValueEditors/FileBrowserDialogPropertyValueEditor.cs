/*
 * Lets a property editor pick one file path through the standard Win32 open-file dialog. The
 * inline template comes from EditorResources. ShowDialog does nothing for a null or read-only
 * property, lets an OpenFileDialogOptionsAttribute on the property configure the dialog, and
 * writes the chosen FileName into StringValue only when the user confirms.
 */
using System.IO;

using Microsoft.Win32;

using QuariNex.Controls.Wpf.Metadata;

namespace QuariNex.Controls.Wpf.ValueEditors {
	/// <summary>
	/// A PropertyValueEditor that displays the file input tool
	/// for the user to enter a file path.
	/// </summary>
	/// <QualityBand>Preview</QualityBand>
	public class FileBrowserDialogPropertyValueEditor : Design.PropertyValueEditor {
		/// <summary>
		/// Each editor instance creates its own resource set, from which the inline template is
		/// taken.
		/// </summary>
		EditorResources resources = new EditorResources();

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="FileBrowserDialogPropertyValueEditor"/> class.
		/// </summary>
		public FileBrowserDialogPropertyValueEditor() {
			this.InlineEditorTemplate = resources.FileBrowserInlineEditorTemplate;
		}

		/// <summary>
		/// Provides display and editing UI for editing a property, based on the type of editor.
		/// </summary>
		/// <param name="propertyValue">Value to be edited.</param>
		/// <param name="commandSource">Editing UI reference.</param>
		public override void ShowDialog(PropertyItemValue propertyValue, System.Windows.IInputElement commandSource) {
			if (propertyValue == null)
				return;
			//  Check for isReadOnly flag in Metadata
			if (propertyValue.ParentProperty.IsReadOnly)
				return;

			//	0*	Setting up the FileBrowserDialog instance (Microsoft Open File Dialog)
			OpenFileDialog fileBrowserDialog = new OpenFileDialog();
			fileBrowserDialog.Multiselect = false;

			// Check if property has FileBrowserFormat metadata
			PropertyItem propertyItem = propertyValue.ParentProperty;
			if (propertyItem != null) {
				OpenFileDialogOptionsAttribute browseDialogFormat = (OpenFileDialogOptionsAttribute)
					propertyItem.Attributes[typeof(OpenFileDialogOptionsAttribute)];
				// Without the attribute the dialog keeps its default settings, apart from single
				// selection.
				if (browseDialogFormat != null)
					browseDialogFormat.ConfigureDialog(fileBrowserDialog);
			}

			//  1*  Dialog show: invoking the FileBrowserDialog and
			//      assigning the file path in associated string
			bool? result = fileBrowserDialog.ShowDialog();
			// ShowDialog gives null or false when the user cancels; GetValueOrDefault turns null
			// into false, so the value is written only on OK.
			if (result.GetValueOrDefault() == true) {
				propertyValue.StringValue = fileBrowserDialog.FileName;
			}
		}
	}
}
