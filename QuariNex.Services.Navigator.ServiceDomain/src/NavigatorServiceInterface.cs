/*
 * WCF service contracts for the navigator. Data providers serve IDataProvider, and INavigator is a
 * duplex service whose clients implement INavigatorCallback to receive events. Providers use
 * INavigatorDataProvider to register and publish XML events. INavigatorGateway and
 * IDataProviderHelper have no [ServiceContract] and are plain interfaces; IDataProviderHelper
 * extends IDataProvider with lifecycle and settings members. Faults carry ExceptionDetail, which
 * NavigatorException can wrap.
 */
using System;
using System.ServiceModel;       // Required for WCF: system.serviceModel.dll

using QuariNex.Platform.Client.Core;

namespace QuariNex.Services.Navigator.ServiceDomain
{
	#region Public Interface

	#region Data Provider

	/// <summary>
	/// The namespace string is part of the wire contract, so changing it breaks clients built
	/// against the current value; each contract here uses a different namespace.
	/// </summary>
	[ServiceContract(Namespace = "http://contracts.example/QuariNex.Services/Navigator/20090706")]
	public interface IDataProvider
	{
		/// <summary>
		/// Lets the service send FaultException&lt;ExceptionDetail&gt;, which a client can turn
		/// into a NavigatorException through its ExceptionDetail constructor.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		XmlMessageResponse XmlMessage(XmlMessageRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadMenuResponse LoadMenu(LoadMenuRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadItemResponse LoadItem(LoadItemRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadChildrenResponse LoadChildren(LoadChildrenRequest request);

		[FaultContract(typeof(ExceptionDetail))]
		[OperationContract]
		bool ExecuteCommand(ExecuteCommandRequest request);
		
		[FaultContract(typeof(ExceptionDetail))]
		[OperationContract]
		QueryOperationRedirectResponse QueryOperationRedirect(QueryOperationRedirectRequest request);
	}

	#endregion

	#region Service

	/// <summary>
	/// CallbackContract makes this a duplex contract: it needs a duplex-capable binding, and each
	/// client supplies an INavigatorCallback object to receive PublishEvent calls.
	/// </summary>
	[ServiceContract(Namespace = "http://contracts.example/QuariNex.Services.Navigator/20090716", CallbackContract = typeof(INavigatorCallback))]
	public interface INavigator
	{
		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadChildrenResponse LoadChildren(LoadChildrenRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadIconResponse LoadIcon(LoadIconRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadAdminIconDataResponse LoadAdminIconData(LoadAdminIconDataRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadItemResponse LoadItem(LoadItemRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadMenuResponse LoadMenu(LoadMenuRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		void ExecuteMenuCommand(ExecuteMenuCommandRequest request);

		/// <summary>
		/// A one-way operation returns no reply, so the caller gets no result or fault from the
		/// service, and WCF rejects a FaultContract on one-way operations.
		/// </summary>
		[OperationContract(IsOneWay=true)]
		void RegisterGateway(RegisterGatewayRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		bool CheckDataProvider(CheckDataProviderRequest request);

		[OperationContract(IsOneWay = true)]
		void RegisterWindow(RegisterWindowRequest request);

		[OperationContract(IsOneWay = true)]
		void UpdateWindowData(UpdateWindowDataRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadOpenWindowListResponse LoadOpenWindowList();

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		FindWindowResponse FindWindow(FindWindowRequest request);

		[OperationContract(IsOneWay=true)]
		void ActivateDesktop();

		/// <summary>
		/// Takes plain parameters instead of a request object, unlike the callback's PublishEvent,
		/// which receives a PublishRequest.
		/// </summary>
		[OperationContract(IsOneWay=true)]
		void PublishEvent(NavigatorEventArgs.EventType type, string itemUrl, string parentUrl);

		[OperationContract(IsOneWay=true)]
		void CloseApplication(ExecuteMenuCommandRequest request);

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		int GetServiceHostProcessId();

		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		int GetDataProviderProcessId(CheckDataProviderRequest request);

	[OperationContract(IsOneWay=true)]
	void RegisterDesktopWindow(IntPtr window);

	/// <summary>
	/// Declared without a FaultContract, like the GetSet and GetEdition operations after it, so no
	/// typed ExceptionDetail fault is declared for these calls.
	/// </summary>
	[OperationContract]
	IntPtr GetDesktopWindow();

	[OperationContract]
	bool GetSetAutoFittedNavigatorColumns(bool? isAutoFitted);

	[OperationContract]
	bool GetSetShownInTaskbar(bool? isShownInTaskbar);

	[OperationContract]
	bool GetSetIsProfileDialogShown(bool? isProfileShown);

	[OperationContract]
	string GetSetDocumentationPath(string documentation);
	
	[OperationContract]
	string GetSetHelpPath(string help);

	[OperationContract]
	int GetEdition();
	
	[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		LoadAccessRightsResponse LoadAccessRights(LoadAccessRightsRequest request);

	[OperationContract]
	[FaultContract(typeof(ExceptionDetail))]
	string LoadStringProperty(string key);

	[OperationContract]
	[FaultContract(typeof(ExceptionDetail))]
	void SaveStringProperty(string key, string value);
	}

	#endregion

	#region Callback

	/// <summary>
	/// INavigator clients implement this contract; its only operation is one-way, so the service
	/// does not wait for a client's reply when it publishes.
	/// </summary>
	[ServiceContract(Namespace = "http://contracts.example/QuariNex.Services.Navigator/20090624")]
	public interface INavigatorCallback
	{
		[OperationContract(IsOneWay=true)]
		void PublishEvent(PublishRequest request);
	}

	#endregion

	#region Data Provider Routing

	/// <summary>
	/// Contract for calls from a provider into the navigator: registration, one-way XML event
	/// publishing and desktop window lookup.
	/// </summary>
	[ServiceContract(Namespace = "http://contracts.example/QuariNex.Services.Navigator/20090721")]
	public interface INavigatorDataProvider
	{
		[OperationContract]
		[FaultContract(typeof(ExceptionDetail))]
		int RegisterDataProvider(RegisterDataProviderRequest request);

		[OperationContract(IsOneWay=true)]
		void PublishXmlEvent(XmlEventMessageRequest request);

		[OperationContract]
		IntPtr GetDesktopWindow();
	}

	#endregion

	#region Gateway

	/// <summary>
	/// This interface has no [ServiceContract], so WCF does not expose it. The three ExecuteCommand
	/// overloads differ only in how many trailing arguments they take, and the Action properties
	/// are settable hooks.
	/// </summary>
	public interface INavigatorGateway
	{
		/// <summary>
		/// Returns success as a bool and hands back a window handle through hwndOut.
		/// </summary>
		bool ActivateWindow(string url, IntPtr hwnd, out IntPtr hwndOut);
		void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner, IntPtr hwnd, string[] parameters, bool disableRedirect, bool forceExecution);
		void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner, IntPtr hwnd);
		void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner);

		Action OpenStarted { get; set; }
		Action OpenCompleted { get; set; }
		Action GlobalOpenCompleted { get; set; }

		bool IsOpenOperation(string id, string frameUrl);
	}

	#endregion

	#endregion

	#region Provider Interface

	/// <summary>
	/// Adds lifecycle calls and settings to the IDataProvider operations; Navigator is a settable
	/// INavigator reference.
	/// </summary>
	public interface IDataProviderHelper : IDataProvider
	{
		bool Bootstrap();
		bool Shutdown(bool force);

		String NavigatorId { get; set;  }
		INavigator Navigator { get; set; }
		QuariNex.Platform.Client.Core.EditionTypes Edition { get; set; }
		bool ShowWindowInTaskbar { get; set; }
		String DocumentationPath { get;	set; }
		String HelpPath { get; set; }
	} 

	#endregion
}
