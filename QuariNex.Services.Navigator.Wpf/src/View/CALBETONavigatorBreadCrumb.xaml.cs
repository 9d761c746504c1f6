/*
 * Code-behind for the breadcrumb bar. Setting Context splits the location into path steps on a
 * worker thread and publishes them to NavModel.Url, which the XAML binds to the item list. The
 * navigator button, the desktop button and breadcrumb clicks all run the same background service
 * check first, and act only when it returns true. The navigator and opened-elements toggles report
 * their state changes to the host through internal events. Context must be set before any
 * breadcrumb click, because clicks index into ContextArray.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.ComponentModel;
using System.Collections.ObjectModel;
using QuariNex.Services.Navigator.Wpf.Common;
using System.Windows.Controls.Primitives;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Localization;
using QuariNex.Services.Navigator.ServiceGateway;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace QuariNex.Services.Navigator.Wpf.View
{
	/// <summary>
	/// Interaction logic for CALBETONavigatorBreadCrumb.xaml
	/// </summary>
	public partial class CALBETONavigatorBreadCrumb : UserControl
	{
		#region DependencyProperty
		/// <summary>
		/// Defaults to false. The opened-elements toggle sets it to true, and a successful
		/// navigator check or unchecking that toggle sets it back to false.
		/// </summary>
		public static readonly DependencyProperty IsTaskBarButtonClickedProperty =
		DependencyProperty.Register("IsTaskBarButtonClicked",
		typeof(bool),
		typeof(CALBETONavigatorView),
		new UIPropertyMetadata(false)
		);
		/// <summary>
		/// Raised with (false, true) only after a navigator check succeeds, and with (true, false)
		/// at once when the navigator toggle is unchecked.
		/// </summary>
		internal event RoutedPropertyChangedEventHandler<Boolean> internalNavigatorClickChanged;
		/// <summary>
		/// Raised with (false, true) or (true, false) whenever the opened-elements toggle changes
		/// state.
		/// </summary>
		internal event RoutedPropertyChangedEventHandler<Boolean> internalOpenElementsClickChanged;
		public bool IsTaskBarButtonClicked
		{
			get { return (bool)GetValue(IsTaskBarButtonClickedProperty); }
			set { SetValue(IsTaskBarButtonClickedProperty, value); }
		}
		#endregion

		#region 字段

		/// <summary>
		/// If the constructor catches a NavigatorException, this can stay null, so the Context
		/// setter and the navigator Checked handler create the model when it is missing.
		/// </summary>
		protected QuariNex.Services.Navigator.Wpf.ViewModel.NavigatorViewModel _navModel;
		/// <summary>
		/// The last Context value. The setter compares against it so that assigning the same URL
		/// again rebuilds nothing.
		/// </summary>
		private string _context;

		#endregion


		#region 构造函数

		public CALBETONavigatorBreadCrumb()
		{
			try
			{
				InitializeComponent();


				_navModel = new QuariNex.Services.Navigator.Wpf.ViewModel.NavigatorViewModel();
				// DataContext must be assigned after _navModel exists, so that the XAML binding to
				// Url resolves on this view model.
				this.DataContext = NavModel;
				this.sv.ScrollChanged += sv_ScrollChanged;

			}
			catch (QuariNex.Services.Navigator.ServiceDomain.NavigatorException)
			{
			}
		}

		/// <summary>
		/// Shows the right arrow while the content is wider than the viewport, and the left arrow
		/// once the view has scrolled past the start. For example, with a viewport of 300, an
		/// extent of 450 and an offset of 0, the right arrow is visible and the left arrow is
		/// collapsed.
		/// </summary>
		void sv_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (e.ViewportWidth < e.ExtentWidth)
			{
				btnRight.Visibility = Visibility.Visible;
			}
			else
			{
				btnRight.Visibility = Visibility.Collapsed;
			}
			if (e.HorizontalOffset > 0)
			{
				btnLeft.Visibility = Visibility.Visible;
			}
			else
			{
				btnLeft.Visibility = Visibility.Collapsed;
			}


		}
		/// <summary>
		/// Each click moves 10 units right, and only while there is scrollable overflow.
		/// </summary>
		private void btnRight_Click(object sender, MouseButtonEventArgs e)
		{

			if (sv.ScrollableWidth > 0)
			{
				sv.ScrollToHorizontalOffset(sv.HorizontalOffset + 10);
			}

		}

		/// <summary>
		/// Each click moves 10 units left, and only while the view is past the start.
		/// </summary>
		private void btnLeft_Click(object sender, MouseButtonEventArgs e)
		{
			if (sv.HorizontalOffset > 0)
			{
				sv.ScrollToHorizontalOffset(sv.HorizontalOffset - 10);
			}
		}
		


		#endregion

		/// <summary>
		/// The toggle already appears checked at this point. The wait cursor stays until the worker
		/// completes, and the completion handler unchecks the toggle again if the service check
		/// fails.
		/// </summary>
		private void CALBETONavigatorButton_Checked(object sender, RoutedEventArgs e)
		{

			this.Cursor = Cursors.Wait;
			EnsureNavModel();
			var checkServiceBW = new BackgroundWorker();
			checkServiceBW.DoWork += checkServiceBW_DoWork;
			checkServiceBW.RunWorkerCompleted += checkServiceBW_RunWorkerCompleted;
			checkServiceBW.RunWorkerAsync();

		}


		/// <summary>
		/// On success, this clears the opened-elements state, makes sure a first column exists, and
		/// only then tells the host the navigator opened. On failure, it reverts the toggle. Either
		/// way, it restores the cursor.
		/// </summary>
		private void checkServiceBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if ((bool)e.Result)
			{
				//Uncheck the button for opened elements
				this.IsTaskBarButtonClicked = false;
				btnOpenedElements.IsChecked = false;
				//Create first column for navigator views
				if (this.NavModel.ColumnsModel.AllColumns == null)
				{
					this.NavModel.ColumnsModel.CreateFirstColumn();
				}
				var navigatorArgs = new RoutedPropertyChangedEventArgs<bool>(false, true);
				if (internalNavigatorClickChanged != null)
					internalNavigatorClickChanged(this, navigatorArgs);	
			}
			else
			{
				this.btnNavigator.IsChecked = false;
			}
			this.Cursor = Cursors.Arrow;
		}
		/// <summary>
		/// The DoWork handler shared by all three service checks. Its bool result comes from
		/// CheckDataProvider against the gateway and DEFAULT_URL.
		/// </summary>
		void checkServiceBW_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = QuariNex.Services.Navigator.Wpf.Commands.Commands.CheckDataProvider(this.NavModel.ColumnRepository.ServiceGateway, Constants.DEFAULT_URL);
		}

		/// <summary>
		/// Makes the view model and binds it when the constructor could not.
		/// </summary>
		private void EnsureNavModel()
		{
			if (_navModel == null)
			{
				_navModel = new QuariNex.Services.Navigator.Wpf.ViewModel.NavigatorViewModel();
				this.DataContext = NavModel;
			}
		}

		public QuariNex.Services.Navigator.Wpf.ViewModel.NavigatorViewModel NavModel
		{
			get { return _navModel; }
		}
		public string Context
		{
			get { return _context; }
			set
			{
				if (_context != value)
				{
					_context = value;
					EnsureNavModel();
					// The repository receives every new context, including the ones for which no
					// breadcrumb is built below.
					_navModel.ColumnRepository.Context = value;
					
					if ((!_context.Contains("Desktop")))
					{
						if ((!_context.StartsWith("navigator://") && !_context.Contains("://hidden/") && !_context.StartsWith("iTWO:///iTWO-Layouteditor")))
						{

							BackgroundWorker bw = new BackgroundWorker();
							bw.DoWork += (obj, args) =>
							{
								// Path segments are split on '/' and display names on '\', with
								// empty entries removed. For example, path "a/b/c" with display
								// path "A\B" gives the steps (a,A), (b,B) and (c,c): a step
								// without a display name falls back to its raw segment.
								ContextArray = ViewModelBase.GetPathFromUrl(_context).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
								string[] displayPathArray = _navModel.GetDisplayPathFromUrl(_context).Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);



								_navModel.ColumnRepository.NavigatorContext = ContextArray;
								ObservableCollection<BreadCrumbItemViewModel> breadCrumbItems = new ObservableCollection<BreadCrumbItemViewModel>();



								_navModel.ColumnRepository.GetColumns();
								for (Int32 i = 0; i < ContextArray.Length; i++)
								{
									string name = ContextArray[i];
									string displayName = name;
									if (i < displayPathArray.Length)
									{
										displayName = displayPathArray[i];
									}

									BreadCrumbItemViewModel breadCrumbItem = new BreadCrumbItemViewModel(name, displayName);
									breadCrumbItems.Add(breadCrumbItem);
								}
								// Url raises PropertyChanged to the bound list, so the new
								// collection is assigned on the UI thread rather than on the
								// worker.
								this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
								{

									_navModel.Url = breadCrumbItems;
								}));



							};
							bw.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
							{
								this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
								{
									// Refresh makes the list prepare its containers again, so each
									// step's index and last flag are recomputed.
									this.items.Items.Refresh();
								}));
							};
							bw.RunWorkerAsync();
						}

					}
					//Remove desktopButton from hierarchy
					else
					{
						this.btnDesktop.Visibility = Visibility.Collapsed;
					}

				}

			}
		}


		/// <summary>
		/// The raw segments of the last breadcrumb that was built. OpenNavigatorFromBreadCrumb
		/// copies its leading entries.
		/// </summary>
		private string[] ContextArray
		{
			get;
			set;
		}

		/// <summary>
		/// Closing the navigator needs no service check, so the host is told at once.
		/// </summary>
		private void CALBETONavigatorButton_Unchecked(object sender, RoutedEventArgs e)
		{
			var navigatorArgs = new RoutedPropertyChangedEventArgs<bool>(true, false);
			if (internalNavigatorClickChanged != null)
				internalNavigatorClickChanged(this, navigatorArgs);	
		}


		

		/// <summary>
		/// The event's NewValue is used as the zero-based index of the clicked step. The navigator
		/// opens only if the service check returns true.
		/// </summary>
		private void CALBETONavigatorBreadCrumbItem_OnItemClicked(object sender, RoutedPropertyChangedEventArgs<int> e)
		{

			var checkServiceBW = new BackgroundWorker();
			checkServiceBW.DoWork += new DoWorkEventHandler(checkServiceBW_DoWork);
			checkServiceBW.RunWorkerCompleted += (obj, args) =>
			{
				 if ((bool)args.Result)
				{
                      OpenNavigatorFromBreadCrumb(e.NewValue);
				}
				
		    };
			 checkServiceBW.RunWorkerAsync();

		}

		
        
		#region BreadCrumbItemClick
		/// <summary>
		/// Checking btnNavigator fires the Checked handler, which runs its own service check before
		/// raising the navigator event. The context is then cut to the clicked prefix: clicking
		/// index 1 of [a,b,c] gives [a,b]. clickIndex must be less than ContextArray.Length.
		/// </summary>
		private void OpenNavigatorFromBreadCrumb(int clickIndex)
		{
			this.btnNavigator.IsChecked = true;
			this.NavModel.ColumnRepository.NavigatorContext = new string[clickIndex + 1];
			for (int i = 0; i < (clickIndex +1); i++)
			{
				this.NavModel.ColumnRepository.NavigatorContext[i] = ContextArray[i];
			}

			//Create first column for navigator views
			if (this.NavModel.ColumnsModel.AllColumns == null)
			{
				this.NavModel.ColumnsModel.CreateFirstColumn();
			}

			// When more than one column exists, an empty column is inserted at position 1, and the
			// first column is pointed at the root segment.
			if (this.NavModel.ColumnsModel.AllColumns.Count > 1)
			{
				this.NavModel.ColumnRepository.InsertEmptyColumn(1);
				this.NavModel.ColumnsModel.AllColumns[0].SelectedBreadCrumbString = ContextArray[0];
			}
		}
		#endregion


		/// <summary>
		/// Shows the desktop only if the service check succeeds and a model exists.
		/// </summary>
		private void CALBETODesktopButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var checkServiceBW = new BackgroundWorker();
			checkServiceBW.DoWork += new DoWorkEventHandler(checkServiceBW_DoWork);
			checkServiceBW.RunWorkerCompleted += (obj,args) => {
			if ((bool)args.Result && NavModel != null)
            {
                NavModel.ShowDesktop();
            }};
			checkServiceBW.RunWorkerAsync();

		}

		/// <summary>
		/// Clears the taskbar flag and tells the host that the opened-elements list closed.
		/// </summary>
		private void CALBETOOpenedElements_Unchecked(object sender, RoutedEventArgs e)
		{
            this.IsTaskBarButtonClicked = false;
            if(btnOpenedElements.IsChecked.Value)
			{// elements opened but not navigator
				btnNavigator.IsChecked = false;
			}
			var navigatorArgs = new RoutedPropertyChangedEventArgs<bool>(true, false);
			if (internalOpenElementsClickChanged != null)
				internalOpenElementsClickChanged(this, navigatorArgs);	
		}

		/// <summary>
		/// Opening the elements list unchecks the navigator toggle, so the two toggles are not left
		/// checked together.
		/// </summary>
		private void CALBETOOpenedElements_Checked(object sender, RoutedEventArgs e)
		{
			this.IsTaskBarButtonClicked = true;
			btnNavigator.IsChecked = false;
			var navigatorArgs = new RoutedPropertyChangedEventArgs<bool>(false, true);
			if (internalOpenElementsClickChanged != null)
				internalOpenElementsClickChanged(this, navigatorArgs);	
		}
	}
}
