/*
 * Declares the WCF operations of the login service and the gateway interface that combines them
 * with the platform gateway contracts. Every operation can return a ServiceLayerException fault.
 */
using System;
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Login.ServiceDomain
{
    [ServiceContract(Namespace="http://www.vendor.example/Services/Services.Login")]
    public interface ILoginContract
    {
        /// <summary>
        /// Login returns the session and user details. Reconnect takes the same LoginRequest type
        /// but returns an empty response.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        LoginResponse Login(LoginRequest request);
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        DefaultResponse Configure(ConfigureRequest request);
        /// <summary>
        /// Logout, QueryApplicationServerUser and KeepAlive take an empty DefaultRequest, so they
        /// carry no data of their own.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        DefaultResponse Logout(DefaultRequest request);
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        QueryApplicationServerUserResponse QueryApplicationServerUser(DefaultRequest request);
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        TestResponse Test(TestRequest request);
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        DefaultResponse KeepAlive(DefaultRequest request);
        [OperationContract]
        [FaultContract(typeof(ServiceLayerException))]
        DefaultResponse Reconnect(LoginRequest request);
    }

    /// <summary>
    /// Joins the login operations with the domain and platform gateway interfaces and adds the user
    /// principal name as a read-only property.
    /// </summary>
    public interface IServiceGateway : IServiceDomain, ILoginContract, QuariNex.Platform.Core.IServiceGateway
    {
        String UserPrincipalName { get; }
    }
}
