/*
 * Connection details for a report data source: id, name, numeric type, credentials, database,
 * instance and version.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IReportConnection
  {
    int Id { get; set; }
    string Name { get; set; }
    short Type { get; set; }
    string Username { get; set; }
    string Password { get; set; }
    string Database { get; set; }
    string Instance{get;set;}
    int Version { get; set; }
   }
}
