/*
 * A radio button with an optional drop-down popup, styled by its own template. OnApplyTemplate
 * looks up the template parts "bdDropDown" and "btnPopup", moves the Popup element into the popup
 * and hooks the mouse handlers. Clicking the drop-down border toggles the popup and raises
 * OnPopup, and a left click inside the popup closes it. Checking and unchecking drive CanHasPopup,
 * and IsRoot keeps IsRootInverse as its negation. Hover visual states are applied only while the
 * button is unchecked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace QuariNex.Controls {
	public class ProcessButton : RadioButton {
		public event MouseButtonEventHandler OnPopup;

		/// <summary>
		/// The element becomes the popup's child when the template is applied. A value set after
		/// OnApplyTemplate is not moved in.
		/// </summary>
		public static readonly DependencyProperty PopupProperty =
			DependencyProperty.Register("Popup", typeof(FrameworkElement), typeof(ProcessButton),
										new PropertyMetadata(null));

		/// <summary>
		/// Set to true on check only if a template popup exists, and cleared on uncheck.
		/// </summary>
		public static readonly DependencyProperty CanHasPopupProperty =
			DependencyProperty.Register("CanHasPopup", typeof(bool), typeof(ProcessButton), new PropertyMetadata(false));

		public static readonly DependencyProperty IsRootProperty =
			DependencyProperty.Register("IsRoot", typeof(bool), typeof(ProcessButton), new PropertyMetadata(false,
																											OnIsRootChanged));

		/// <summary>
		/// Defaults to true to match IsRoot's false default. OnIsRootChanged then keeps it equal to
		/// !IsRoot.
		/// </summary>
		public static readonly DependencyProperty IsRootInverseProperty =
			DependencyProperty.Register("IsRootInverse", typeof(bool), typeof(ProcessButton), new PropertyMetadata(true));

		public static readonly DependencyProperty ProcessPopupProperty =
			DependencyProperty.Register("ProcessPopup", typeof(PopupBase), typeof(ProcessButton), new PropertyMetadata(null));

		public ProcessButton() {
			DefaultStyleKey = typeof(ProcessButton);
			Checked += ProcessButton_Checked;
			Unchecked += ProcessButton_Unchecked;
		}

		/// <summary>
		/// Copies the content, check state and CanHasPopup, but not Popup or IsRoot. Setting
		/// IsChecked may raise Checked, but ProcessPopup is still null at that point, and the next
		/// line overwrites CanHasPopup with the copied value anyway.
		/// </summary>
		public ProcessButton(ProcessButton btn) {
			DefaultStyleKey = typeof(ProcessButton);
			Checked += ProcessButton_Checked;
			Unchecked += ProcessButton_Unchecked;

			Content = btn.Content;
			IsChecked = btn.IsChecked;
			CanHasPopup = btn.CanHasPopup;
		}

		public bool IsRoot {
			get { return (bool)GetValue(IsRootProperty); }
			set { SetValue(IsRootProperty, value); }
		}

		public FrameworkElement Popup {
			get { return (FrameworkElement)GetValue(PopupProperty); }
			set { SetValue(PopupProperty, value); }
		}

		private static void OnIsRootChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
			var processButton = obj as ProcessButton;
			if (processButton != null)
				processButton.IsRootInverse = !processButton.IsRoot;
		}

		public bool IsRootInverse {
			get { return (bool)GetValue(IsRootInverseProperty); }
			set { SetValue(IsRootInverseProperty, value); }
		}

		public PopupBase ProcessPopup {
			get { return (PopupBase)GetValue(ProcessPopupProperty); }
			set { SetValue(ProcessPopupProperty, value); }
		}

		public bool CanHasPopup {
			get { return (bool)GetValue(CanHasPopupProperty); }
			set { SetValue(CanHasPopupProperty, value); }
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			var bd = GetTemplateChild("bdDropDown") as Border;
			// Reassigned from the template on every application. It is null if the template has no
			// PopupBase named "btnPopup".
			ProcessPopup = GetTemplateChild("btnPopup") as PopupBase;
			if (Popup != null) {
				ProcessPopup.Child = Popup;
				ProcessPopup.MouseLeftButtonDown += ProcessPopup_MouseLeftButtonDown;
			}
			if (bd != null) {
				bd.MouseLeftButtonDown += bdDropDown_MouseLeftButtonDown;
				bd.MouseEnter += bdDropDown_MouseEnter;
				bd.MouseLeave += bdDropDown_MouseLeave;
			}
		}

		/// <summary>
		/// Any left click inside the popup content closes it.
		/// </summary>
		private void ProcessPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			ProcessPopup.IsOpen = false;
		}

		/// <summary>
		/// Flips the popup's open state first, then notifies OnPopup subscribers with the original
		/// mouse arguments.
		/// </summary>
		private void bdDropDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			ProcessPopup.IsOpen = !ProcessPopup.IsOpen;
			if (OnPopup != null) {
				OnPopup(this, e);
			}
		}

		private void bdDropDown_MouseLeave(object sender, MouseEventArgs e) {
			VisualStateManager.GoToState(this, "DropDownBorderMouseOut", true);
		}

		private void bdDropDown_MouseEnter(object sender, MouseEventArgs e) {
			VisualStateManager.GoToState(this, "DropDownBorderMouseIn", true);
		}

		/// <summary>
		/// Leaves any hover look behind, since the hover states only apply while the button is
		/// unchecked.
		/// </summary>
		private void ProcessButton_Checked(object sender, RoutedEventArgs e) {
			VisualStateManager.GoToState(this, "MouseLeave", true);
			if(ProcessPopup != null) {
				CanHasPopup = true;
			}
		}

		private void ProcessButton_Unchecked(object sender, RoutedEventArgs e) {
			CanHasPopup = false;
		}

		protected override void OnMouseEnter(MouseEventArgs e) {
			base.OnMouseEnter(e);
			// Hover states are skipped while checked, so the checked appearance is not overridden.
			// Root buttons use their own enter state.
			if (!IsChecked.Value)
				VisualStateManager.GoToState(this, IsRoot ? "MouseEnterRoot" : "MouseEnter", true);
		}

		protected override void OnMouseLeave(MouseEventArgs e) {
			base.OnMouseLeave(e);
			if (!IsChecked.Value)
				VisualStateManager.GoToState(this, "MouseLeave", true);
		}
	}
}
