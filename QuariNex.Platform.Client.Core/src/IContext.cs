using System;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines interface for context.
  /// </summary>
  public interface IContext
  {
    /// <summary>
    /// Gets user name.
    /// </summary>
    String User
    {
      get;
      set;
    }

    /// <summary>
    /// Gets User Id.
    /// </summary>
    int UserId
    {
      get;set;
    }

    Guid SessionID
    {
      get;set;
    }

    bool IsLoggedIn
    {
      get;set;
    }

    string Email
    {
      get;set;
    }
    string DisplayName
    {
      get;set;
    }

    short? ClientId
    {
      get;set;
    }
    string ClientName
    {
      get;set;
    }
    short? RoleId
    {
      get;set;
    }
    string RoleName
    {
      get;set;
    }
  }

}
