/*
 * A DevExpress text editor with two additions. A Tab key press can send focus to a chosen
 * TabIntoControl. On validation, the editor follows its Text binding path to the object that owns
 * the bound property. It then converts the typed value back to that property's type and checks it
 * against the property's data-annotation rules, reporting any failures through the DevExpress
 * validation arguments.
 */
namespace QuariNex.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	public class TextEdit : DevExpress.Xpf.Editors.TextEdit
	{
		public static readonly DependencyProperty TabIntoControlProperty = DependencyProperty.Register("TabIntoControl", typeof(Control), typeof(TextEdit), new PropertyMetadata(null));
		public TextEdit()
		{
			// Removing the handler before adding it keeps exactly one OnValidate subscription,
			// even when Loaded fires more than once.
			Loaded += (sender, e) => { this.Validate -= OnValidate; this.Validate += OnValidate; };
		}

		public Control TabIntoControl
		{
			get { return (Control)base.GetValue(TabIntoControlProperty); }
			set { base.SetValue(TabIntoControlProperty, value); }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Focus moves only when a target is set; otherwise Tab keeps its default handling. The
			// base call still runs, but it sees the event already marked as handled.
			if (e.Key == Key.Tab && this.TabIntoControl != null)
			{
				this.TabIntoControl.Focus();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		void OnValidate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
		{
			var c = sender as TextEdit;
			BindingExpression be = c.GetBindingExpression(DevExpress.Xpf.Editors.TextEditBase.TextProperty);
			if (be != null && be.ParentBinding != null)
			{
				PropertyPath propertyPath = be.ParentBinding.Path;

				object currentObject = be.DataItem;
				string path = propertyPath.Path;
				string[] propsPath = path.Split(new char[] { '.' });
				
				if (currentObject != null)
				{
					var type = currentObject.GetType();

					PropertyInfo propInfo = null;
					object parentObj = currentObject;
					object grandParentObj = null;
					string memberName = string.Empty;
					// Example: with DataItem Person and path Address.City, the first pass sets
					// grandParentObj to the Person and parentObj to its Address. The second pass
					// sets grandParentObj to that Address and memberName to City, which are the
					// object and member validated below.
					foreach (string propery in propsPath)
					{
						memberName = propery;
						grandParentObj = parentObj;

						propInfo = grandParentObj == null ? null : type.GetProperty(propery);
						if (propInfo != null)
						{
							parentObj = propInfo.GetValue(parentObj, null);
							if (parentObj != null)
								type = parentObj.GetType();
						}
					}

					// If the last segment matches no property, no validation is done and e is left
					// unchanged.
					if (propInfo != null)
					{
						var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
						var context = new System.ComponentModel.DataAnnotations.ValidationContext(grandParentObj, null, null);
						context.MemberName = memberName;

						object val = null;
						var Converter = be.ParentBinding.Converter;
						try
						{
							// A null value skips conversion and is validated as null. Otherwise
							// the binding's converter is run in reverse, or, with no converter,
							// Convert.ChangeType is used with the current UI culture.
							if (e.Value != null)
							{
								if (Converter != null)
									val = Converter.ConvertBack(e.Value, propInfo.PropertyType, be.ParentBinding.ConverterParameter, be.ParentBinding.ConverterCulture);
								else
									val = Convert.ChangeType(e.Value, propInfo.PropertyType, System.Globalization.CultureInfo.CurrentUICulture);
							}

							bool result = System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(val, context, results);
							e.IsValid = result;
							if (!result)
							{
								// Messages are joined with new lines and appended after any error
								// content already on e.
								foreach (var r in results)
								{
									if (e.ErrorContent != null)
										e.ErrorContent += System.Environment.NewLine;
									e.ErrorContent += r.ErrorMessage;
								}
								e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
							}
						}
						catch (Exception ex)
						{
							// A failed conversion or validation call marks the value invalid and
							// reports the exception message as the error.
							e.IsValid = false;
							if (e.ErrorContent != null)
								e.ErrorContent += System.Environment.NewLine;
							e.ErrorContent += ex.Message; ;
							e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
						}
					}
				}
			}
		}
	}
}
