/*
 * A templated WPF control that exposes Header, ImageSource, ItemsSource, DisplayMember and
 * SelectedItem as dependency properties for its template to bind. It needs the template to supply
 * a ListBox named PART_ListBox. Once the template is applied, that list box's selection is copied
 * into SelectedItem, and each left mouse button release on it is raised as the OnClick event. If
 * that part is missing, the control never updates SelectedItem and never raises OnClick.
 */
namespace QuariNex.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;

	public class HeaderedList : Control
	{
		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(object), typeof(HeaderedList), new PropertyMetadata(null));

		public static readonly DependencyProperty ImageSourceProperty =
			DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(HeaderedList), new PropertyMetadata(null));

		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(string), typeof(HeaderedList), new PropertyMetadata(string.Empty));
		
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(HeaderedList), new PropertyMetadata(null));
		
		public static readonly DependencyProperty DisplayMemberProperty =
			DependencyProperty.Register("DisplayMember", typeof(string), typeof(HeaderedList), new PropertyMetadata(string.Empty));

		public HeaderedList()
		{
			// Makes WPF look up the default style, and so the template, keyed by this type.
			DefaultStyleKey = typeof(HeaderedList);
		}

		public ImageSource ImageSource
		{
			get { return (ImageSource)this.GetValue(ImageSourceProperty); }
			set { this.SetValue(ImageSourceProperty, value); }
		}

		public string Header
		{
			get { return (string)this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		public System.Collections.IEnumerable ItemsSource
		{
			get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public string DisplayMember
		{
			get { return (string)GetValue(DisplayMemberProperty); }
			set { SetValue(DisplayMemberProperty, value); }
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The part is optional: if it is missing or is not a ListBox, it is skipped without
			// error.
			ListBox lb = GetTemplateChild("PART_ListBox") as ListBox;

			if (lb != null)
			{
				lb.MouseLeftButtonUp += new MouseButtonEventHandler(lb_MouseLeftButtonUp);
				// The copy runs one way only, so setting SelectedItem from outside does not change
				// the list box's selection here.
				lb.SelectionChanged += (sender, e) => { SelectedItem = lb.SelectedItem; };
			}
		}

		RoutedEventHandler checkBoxHandler;
		/// <summary>
		/// Subscribers are kept in a plain multicast delegate field, not a routed event, so
		/// handlers are invoked directly and are never routed through the element tree.
		/// </summary>
		public event RoutedEventHandler OnClick
		{
			add { checkBoxHandler = (RoutedEventHandler)System.Delegate.Combine(checkBoxHandler, value); }
			remove { checkBoxHandler = (RoutedEventHandler)System.Delegate.Remove(checkBoxHandler, value); }
		}

		/// <summary>
		/// Runs on any left-button release inside the list box, not only when the selection
		/// changes, and passes this control as sender and the mouse arguments as e.
		/// </summary>
		void lb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (this.checkBoxHandler != null)
			{
				this.checkBoxHandler(this, e);
			}
		}
	}
}
