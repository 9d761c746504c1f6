/*
 * Exposes the editor DataTemplates declared in this dictionary's XAML as typed properties. The
 * constructor loads the XAML entries, and each getter then looks one up by its string key and
 * casts it to DataTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf.ValueEditors
{
	public partial class EditorResources : ResourceDictionary
	{
		public EditorResources()
		{
			// The getters below depend on this having run, since it fills the dictionary with the
			// keyed entries they read.
			InitializeComponent();
		}

		/// <summary>
		/// Each getter does a fresh dictionary lookup on every call; nothing is cached in fields.
		/// </summary>
		public DataTemplate DefaultValueEditorTemplate
		{
			get
			{
				// The ResourceDictionary indexer returns null for an absent key, so the getter
				// yields null; an entry of another type throws InvalidCastException at the cast.
				return (DataTemplate)this["DefaultValueEditorTemplate"];
			}
		}

		public DataTemplate DefaultEnumEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultEnumEditorTemplate"];
			}
		}

		public DataTemplate DefaultCursorEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultCursorEditorTemplate"];
			}
		}

		public DataTemplate DefaultBooleanEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultBooleanEditorTemplate"];
			}
		}

		public DataTemplate DefaultFontFamilyEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultFontFamilyEditorTemplate"];
			}
		}

		public DataTemplate DefaultBrushEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultBrushEditorTemplate"];
			}
		}

		public DataTemplate DefaultXmlLanguageEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DefaultXmlLanguageEditorTemplate"];
			}
		}

		public DataTemplate FileBrowserInlineEditorTemplate
		{
			get
			{
				return (DataTemplate)this["FileBrowserInlineEditorTemplate"];
			}
		}

		public DataTemplate SliderInlineEditorTemplate
		{
			get
			{
				return (DataTemplate)this["SliderInlineEditorTemplate"];
			}
		}

		public DataTemplate PasswordBoxInlineEditorTemplate
		{
			get
			{
				return (DataTemplate)this["PasswordBoxInlineEditorTemplate"];
			}
		}

		public DataTemplate DoubleInlineEditorTemplate
		{
			get
			{
				return (DataTemplate)this["DoubleInlineEditorTemplate"];
			}
		}

		public DataTemplate TimeSpanInlineEditorTemplate
		{
			get
			{
				// The XAML key read here is "TimePickerEditorTemplate", which differs from this
				// property's name.
				return (DataTemplate)this["TimePickerEditorTemplate"];
			}
		}

		public DataTemplate ColorPickerEditorInlineTemplate
		{
			get
			{
				return (DataTemplate)this["ColorPickerEditorInlineTemplate"];
			}
		}
		
		public DataTemplate ColorPickerEditorExtendedTemplate
		{
			get
			{
				return (DataTemplate)this["ColorPickerEditorExtendedTemplate"];
			}
		}
	}
}
