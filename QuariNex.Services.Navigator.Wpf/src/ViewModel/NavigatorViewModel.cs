/*
 * View model for one navigator. It creates a single ColumnRepository and hands it to both the
 * column and element view models, so they share one repository. It also holds the breadcrumb steps
 * with change notification, reads the language from the environment, and shows the desktop through
 * the repository's gateway.
 */
using QuariNex.Services.Navigator.Wpf.Commands;

using QuariNex.Services.Navigator.Wpf.Common;
using System;
using System.Collections.ObjectModel;


namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
	public class NavigatorViewModel : ViewModelBase
	{
		private readonly Guid _id = Guid.NewGuid();
		private ObservableCollection<BreadCrumbItemViewModel> _url;


		/// <summary>
		/// Init a new instance of NavigatorViewModel class
		/// </summary>
		public NavigatorViewModel()
		{
			// The repository is created first because both child view models are constructed with
			// it.
			this.ColumnRepository = new Model.ColumnRepository();
			this.ColumnsModel = new ViewModel.AllColumnsViewModel(ColumnRepository);
			this.ElementsModel = new ViewModel.AllElementsViewModel(ColumnRepository);
		}

		#region Property

		/// <summary>
		/// Navigators Columns 
		/// </summary>
		public AllColumnsViewModel ColumnsModel
		{
			get;
			set;
		}
		public AllElementsViewModel ElementsModel
		{
			get;
			set;
		}

		/// <summary>
		/// Get Unique Identifier
		/// </summary>
		public Guid Id
		{
			get
			{
				return _id;
			}
		}
		public ObservableCollection<BreadCrumbItemViewModel> Url
		{
			get
			{
				return _url;
			}
			set
			{
				// The comparison is by reference, so assigning the same collection raises nothing.
				// The breadcrumb bar always assigns a new collection.
				if ((value != _url))
				{
					this._url = value;
					OnPropertyChanged("Url");
				}
			}
		}
		public string Language
		{
			get
			{
				// The value is read again on every get, so RefreshLanguage only has to raise the
				// notification for bindings to pick up a new value.
				return System.Environment.GetEnvironmentVariable(Constants.CALBETO_VISUAL_ENV_LANG).ToUpper();
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// Show the desktop
		/// </summary>
		public void ShowDesktop()
		{
			// The desktop call is wrapped in an AsyncCommand. Execute passes null because the
			// lambda ignores its parameter.
			AsyncCommand showDesktopCommand = new AsyncCommand((param) =>
			{
				Commands.Commands.ShowDesktop(this.ColumnRepository.ServiceGateway);
			});
			showDesktopCommand.Execute(null);
		}


		public void RefreshLanguage()
		{
			this.OnPropertyChanged("Language");
		}
		#endregion
	}
}
