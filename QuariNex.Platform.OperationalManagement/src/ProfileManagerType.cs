/*
 * Kinds of profile manager; Default is zero, the enum's default value.
 */
namespace QuariNex.Platform.OperationalManagement
{
    public enum ProfileManagerType
    { 
        Default = 0,
        Local = 1,
        Client = 2,
        Server = 3
    }
}
