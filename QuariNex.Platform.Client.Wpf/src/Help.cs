/*
 * Provides F1 help. The static constructor binds the Help command and the F1 key for every
 * FrameworkElement. When the command runs, it walks up the visual tree from the sender to the
 * first element with a TopicId, falling back to DefaultTopicId or to the bare Url. The command is
 * only enabled once Url is non-empty.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Platform.Client.Wpf;

namespace QuariNex.Platform.Client.Wpf {
	/// <summary>
	///               Used to invoke help for F1 and Help key
	///   			  To  set: Help.Url = @"help\applicationhelp.html";
	/// </summary>
	public static class Help {
		/// <summary>
		/// Runs on first use of Help, such as setting Url, so F1 does nothing before Help is
		/// touched.
		/// </summary>
		static Help() {
			CommandManager.RegisterClassCommandBinding(typeof (FrameworkElement), new CommandBinding(ApplicationCommands.Help, Execute, CanExecute));
			CommandManager.RegisterClassInputBinding(typeof (FrameworkElement), new KeyBinding(ApplicationCommands.Help, Key.F1, ModifierKeys.None));
		}

		public static string Url {
			get; set;
		}

		public static string DefaultTopicId {
			get; set;
		}

		public static readonly DependencyProperty TopicIdProperty = DependencyProperty.RegisterAttached("TopicId", typeof (string), typeof (Help));

		public static string GetTopicId(DependencyObject o) {
			return o.GetValue(TopicIdProperty) as string;
		}

		public static void SetTopicId(DependencyObject o, string value) {
			o.SetValue(TopicIdProperty, value);
		}

		private static void CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			if (!string.IsNullOrEmpty(Url)) {
				// Marking the query handled stops it bubbling further; while Url is empty the
				// command stays disabled.
				e.Handled = e.CanExecute = true;
			}
		}

		private static void Execute(object sender, ExecutedRoutedEventArgs e) {
			var element = FindTopicIdElement(sender as FrameworkElement);
			if (element == null) {
				if (string.IsNullOrEmpty(DefaultTopicId)) {
					HelpProvider.ShowHelp(Url);
				} else {
					HelpProvider.ShowHelp(Url, DefaultTopicId);
				}
			} else {
				HelpProvider.ShowHelp(Url, GetTopicId(element));
			}
			// Handling stops the command from bubbling further.
			e.Handled = true;
		}

		/// <summary>
		/// Returns the sender or its nearest visual ancestor with a non-empty TopicId. It returns
		/// null at the root or at a parent that is not a FrameworkElement.
		/// </summary>
		private static FrameworkElement FindTopicIdElement(FrameworkElement o) {
			while (o != null) {
				var str = GetTopicId(o);
				if (!string.IsNullOrEmpty(str))
					break;
				o = VisualTreeHelper.GetParent(o) as FrameworkElement;
			}

			return o;
		}
	}
}
