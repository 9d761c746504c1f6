/*
 * Creates and caches service gateway objects by loading an assembly whose name is built from a
 * service name and the current gateway type. The gateway type starts from the QUARINEX_GATEWAYTYPE
 * environment variable and falls back to Wcf; every change is written back to that variable. Each
 * created gateway receives the factory's session id, and assigning SessionID later updates every
 * cached gateway.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using QuariNex.Platform.Client.Core;
using static QuariNex.Platform.Client.Core.Contants;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Common {
   public class ServiceGatewayFactory : IServiceGatewayFactory {
      #region Fields

      private string _gatewayType;

      /// <summary>
      /// Keyed by service name only, so a gateway cached before the gateway type changes stays in
      /// use for that name.
      /// </summary>
      private Dictionary<string, IServiceGateway> _serviceGateways = new Dictionary<string, IServiceGateway>();
      private Guid _sessionID = Guid.NewGuid();

      #endregion Fields

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ServiceGatewayFactory"/> class.
      /// </summary>
      public ServiceGatewayFactory() {
         // get null if env. var. isn't set
         GatewayType = Environment.GetEnvironmentVariable("QUARINEX_GATEWAYTYPE");
         // A missing or empty variable gives Wcf, and the setter then stores Wcf back into the
         // environment variable.
         if (string.IsNullOrEmpty(GatewayType)) {
            GatewayType = "Wcf";
         }
      }

      #endregion Constructors

      /// <summary>
      /// Creates the service gateway.
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="name">The name.</param>
      /// <returns></returns>
      public T CreateServiceGateway<T>(string name) where T : class, IServiceGateway {
         return CreateServiceGateway(name) as T;
      }

      public T CreateServiceGateway<T>() where T : class, IServiceGateway {
         // Takes the second and third namespace segments as the service name; for a type in
         // QuariNex.Sales.Orders.Client the name is Sales.Orders. A namespace with fewer than
         // three segments throws IndexOutOfRangeException outside the wrapping try.
         string[] nss = typeof(T).Namespace.Split(new char[] { '.' });
         string assemblyName = nss[1] + "." + nss[2];
         return CreateServiceGateway<T>(assemblyName);
      }

      /// <summary>
      /// For the name Sales.Orders and the type Wcf, this loads assembly
      /// QuariNex.Sales.Orders.ServiceGateway.Wcf. It tries type
      /// QuariNex.Sales.Orders.ServiceGateway.Wcf.ServiceGateway first, then
      /// QuariNex.Sales.Orders.ServiceGateway.Wcf.OrdersServiceGateway. Any failure, including a
      /// type that does not implement IServiceGateway, surfaces as an InvalidOperationException
      /// wrapping the cause.
      /// </summary>
      private IServiceGateway CreateServiceGateway(string name) {
         string typeName = string.Empty;
         try {
            IServiceGateway result;
            if (!_serviceGateways.TryGetValue(name, out result)) {
               //---- build assembly name, WCF is default type
               string assemblyName = string.Format("QuariNex.{0}.ServiceGateway.{1}", name, GatewayType);

               //---- build type name which has to be ServiceGateway
               typeName = string.Format("QuariNex.{0}.ServiceGateway.{1}.ServiceGateway", name, GatewayType);

               Assembly assembly = Assembly.Load(assemblyName);
               try {
                  Type type = assembly.GetType(typeName);
                  if (type != null) {
                     result = Activator.CreateInstance(type) as IServiceGateway;
                  } else {
                     string[] strParts = name.Split(new char[] { '.' });
                     string lastStringPart = strParts[strParts.Length - 1];
                     typeName = string.Format("QuariNex.{0}.ServiceGateway.{1}.{2}ServiceGateway", name, GatewayType, lastStringPart);
                     result = Activator.CreateInstance(assembly.GetType(typeName)) as IServiceGateway;
                  }
               } catch {
                  string[] strParts = name.Split(new char[] { '.' });
                  string lastStringPart = strParts[strParts.Length - 1];
                  typeName = string.Format("QuariNex.{0}.ServiceGateway.{1}.{2}ServiceGateway", name, GatewayType, lastStringPart);
                  result = Activator.CreateInstance(assembly.GetType(typeName)) as IServiceGateway;
               }

               result.SessionID = _sessionID;
               _serviceGateways[name] = result;
            }
            return result;
         } catch (Exception ex) {
            throw new InvalidOperationException(string.Format("Service gateway {0} not available!", name), ex);
         }
      }

      public Guid SessionID {
         set {
            _sessionID = value;
            foreach (IServiceGateway gateway in _serviceGateways.Values) {
               gateway.SessionID = value;
            }
         }
      }

      public string GatewayType {
         private get {
            return _gatewayType;
         }
         set {
            // Writing only on change keeps the environment variable in step with the field;
            // assigning null removes the variable.
            if (_gatewayType != value) {
               _gatewayType = value;
               Environment.SetEnvironmentVariable("QUARINEX_GATEWAYTYPE", _gatewayType);
            }
         }
      }
   }
}
