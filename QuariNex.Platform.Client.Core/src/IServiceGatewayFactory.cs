using System;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines interface that creates service gateway.
  /// </summary>
  public interface IServiceGatewayFactory
  {
    /// <summary>
    /// Creates service gateway.
    /// </summary>
    /// <typeparam name="T">Interface of service gateway to create.</typeparam>
    /// <returns>New service gateway instance.</returns>
    T CreateServiceGateway<T>() where T : class, IServiceGateway;

    /// <summary>
    /// Creates service gateway.
    /// </summary>
    /// <typeparam name="T">Interface of service gateway to create.</typeparam>
    /// <param name="name">Name of service gateway endpoint.</param>
    /// <returns>New service gateway instance.</returns>
    T CreateServiceGateway<T>(string name) where T : class, IServiceGateway;

    Guid SessionID
    {
      set;
    }
    string GatewayType
    {
      set;
    }

  }
}
