namespace QuariNex.Services.Login.ServiceDomain
{
    /// <summary>
    /// Marks the service domain of the login services; the gateway of this domain joins it with its contracts.
    /// </summary>
    public interface IServiceDomain
    {
    }
}
