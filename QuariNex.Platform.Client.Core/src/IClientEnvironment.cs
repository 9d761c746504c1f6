using QuariNex.Platform.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace QuariNex.Platform.Client.Core
{
  public interface IClientEnvironment
  {
    IMediator Mediator { get; }
    ICommandProcessor CommandProcessor { get; }
    IContext Context { get; }

    /// <summary>
    /// Gets service gateway factory.
    /// </summary>
    IServiceGatewayFactory ServiceGatewayFactory { get; }

    /// <summary>
    /// Gets security manager.
    /// </summary>
    [Obsolete("Use Principal property or Thread.CurrentPrincipal instead")]
    IClientSecurityManager SecurityManager { get; }

    /// <summary>
    /// Gets or sets environment application data.
    /// </summary>
    IApplicationData ApplicationData { get; set; }
    
    T GetApplicationData<T>() where T : class, IApplicationData;

    /// <summary>
    /// Gets MEF container.
    /// </summary>
    CompositionContainer CompositionContainer { get; }

    /// <summary>
    /// Gets principal of current user
    /// </summary>
    IPrincipal Principal { get; }

    /// <summary>
    /// Indicates that workplace operates in offline mode
    /// </summary>
    bool OfflineMode { get; set; }

    /// <summary>
    /// Gets or sets current version of product.
    /// </summary>
    EditionTypes Edition { get; set; }

    /// <summary>
    /// Gets application parameters.
    /// </summary>
    IDictionary<string,string> ApplicationParameters { get; }

    /// <summary>
    /// Gets specified application parameter.
    /// </summary>
    /// <returns>Value of specified application parameter.</returns>
    /// <param name="name">Name of application parameter.</param>
    string GetApplicationParameter(string name);

    /// <summary>
    /// Gets specified application parameter.
    /// </summary>
    /// <returns>Value of specified application parameter.</returns>
    /// <param name="name">Name of application parameter.</param>
    /// <param name="defaultValue">Default value.</param>
    string GetApplicationParameter(string name, string defaultValue);

    ISettingsProfile SettingsProfile { get; set; }

    string ProductConfigName  { get; set; }

    string ProductConfigVersion { get; set; }

    IDictionary<string, string> CurrentAppSettings { get; }

    IProductSpecification ProductSpecification { get; }
  }
}
