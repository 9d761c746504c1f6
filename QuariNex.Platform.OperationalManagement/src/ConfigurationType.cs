/*
 * Chooses Client or Server configuration; zero, the default value, is neither.
 */
namespace QuariNex.Platform.OperationalManagement
{
    public enum ConfigurationType
    {
        Client = 1,
        Server = 2
    }
}
