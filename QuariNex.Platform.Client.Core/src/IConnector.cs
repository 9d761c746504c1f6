/*
 * Describes a connector with ID, Type and names; it executes on input and output document strings
 * and a native owner window handle, returning an int.
 */
using System;

namespace QuariNex.Platform.Client.Core
{
    public interface IConnector
    {
        string ID { get; }
        string Type { get; }
        string Name { get; }
        string Description { get; }

        int Execute(string inputDoc, string outputDoc, IntPtr ownerWnd);
    }

}
