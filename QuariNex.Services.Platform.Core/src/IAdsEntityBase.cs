/*
 * Defines settable directory attributes shared by users and groups, holding the SID and
 * distinguished name as strings.
 */
using System;
using System.DirectoryServices;

namespace QuariNex.Services.Platform.Core
{
    public interface IAdsEntityBase
    {
        string Description { get; set; }

        string Mail { get; set; }

        DateTime ModifyTimeStamp { get; set; }

        string Name { get; set; }

        string ObjectSid { get; set; }

        string DistinguishedName { get; set; }
    }
}
