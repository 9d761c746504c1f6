namespace QuariNex.Services.Platform.ServiceDomain
{
    /// <summary>
    /// The gateway of the platform services: the contracts the platform client commands call.
    /// </summary>
    public interface IServiceGateway : IPermissionContract, IClientContract, ISequenceContract, IReportConnectionContract,
        ScreenSettingsContract, IProfileContract, QuariNex.Platform.Core.IServiceGateway
    {
    }
}
