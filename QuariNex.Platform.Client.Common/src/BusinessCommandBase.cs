namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Base of the commands that call a business service through a service gateway.
    /// </summary>
    public class BusinessCommandBase : CommandBase
    {
    }
}
