/*
 * Returns a List of the connectors for a given type string.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
    public interface IConnectorProvider
    {
        List<IConnector> GetConnectors(string Type);
    }
}
