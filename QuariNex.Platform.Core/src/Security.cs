/*
 * Permission checks of the platform. Read, Write and Execute have the bit values of
 * AccessLevelMask; Create and Delete have their own (ClientSecurityManager maps them).
 */
using System;
using System.Security.Permissions;

namespace QuariNex.Platform.Core
{
    /// <summary>
    /// Each member is one bit, so values combine: Read | Write is 3, Delete | Execute is 24, and
    /// all six together are 63.
    /// </summary>
    [Flags]
    public enum Permissions
    {
        Read = 1,
        Write = 2,
        Create = 4,
        Delete = 8,
        Execute = 16,
        Grant = 32
    }

    public interface IAccessObject
    {
        int Id { get; }
    }

    public interface IPrincipal
    {
        bool HasReadPermission(string descriptor);
        bool HasWritePermission(string descriptor);
        bool HasCreatePermission(string descriptor);
        bool HasDeletePermission(string descriptor);
        bool HasExecutePermission(string descriptor);
        bool HasPermission(string descriptor, Permissions permissions);
        bool HasPermission(int accessObjectId, Permissions permission);
        bool HasPermission(int accessObjectId, string descriptor, Permissions permission);
        bool HasPermission(IAccessObject accessObject, Permissions permission);
        bool HasPermission(IAccessObject accessObject, string descriptor, Permissions permission);
    }

    /// <summary>
    /// In the '#' form the hex text is a Permissions mask, so "Orders#3" asks for Read | Write and
    /// "Orders#18" asks for Delete | Execute, since 0x18 is 24.
    /// </summary>
    public interface IPermissionProvider
    {
        /// <summary>Takes "descriptor" (read) or "descriptor#hexPermissions".</summary>
        bool HasPermission(string descriptorWithPermission);
        bool HasPermission(string descriptor, Permissions permission);
        bool HasPermission(int accessObjectId, string descriptor, Permissions permission);
        void NotifyInvalidateCache();
    }

    /// <summary>Base of the declarative permission attributes.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public abstract class PermissionBaseAttribute : Attribute
    {
        /// <summary>
        /// The constructor is protected, so only derived attributes can be created, and each must
        /// pass a SecurityAction, which Action keeps because its setter is private.
        /// </summary>
        protected PermissionBaseAttribute(SecurityAction action)
        {
            Action = action;
        }

        /// <summary>
        /// AllowMultiple lets several of these attributes stand on one class or method, each with
        /// its own Action and Permission; Inherited = false keeps them off derived classes and
        /// overriding methods.
        /// </summary>
        public SecurityAction Action { get; private set; }

        /// <summary>
        /// Permission has a public setter, so it is given as a named argument in the attribute
        /// usage, such as Permission = Permissions.Read | Permissions.Write.
        /// </summary>
        public Permissions Permission { get; set; }
    }

    /// <summary>
    /// With no explicit values, Allow is 0, Deny 1 and ThrowException 2, so a default-initialised
    /// field of this type is Allow.
    /// </summary>
    public enum OffLineStateBehaviourMode
    {
        Allow,
        Deny,
        ThrowException
    }

    public class DynamicAccessInfo
    {
    }

    public class AcessRight2Owner
    {
    }

    public interface IClientSecurityManager
    {
        /// <summary>
        /// accessRightMask is a plain int and not Permissions, so a caller passes the bit value
        /// directly, for example 3 for read and write.
        /// </summary>
        bool CheckAccess(string accessRightID, int accessRightMask, bool withException);
        bool CheckAccess(string accessRightID, int accessRightMask);
        bool OffLineState { get; set; }
        OffLineStateBehaviourMode OffLineStateBehaviour { get; set; }
        DynamicAccessInfo CheckDynamicAccess(string itemType, int itemObjectId, int accessObjectId);
        /// <summary>
        /// The item id can be given as an int or as a string, and the DynamicAccessInfo result is
        /// what IsReadOnly and HasDynamicAccess take.
        /// </summary>
        DynamicAccessInfo CheckDynamicAccess(string itemType, string itemObjectIdAsStr, int accessObjectId);
        bool IsReadOnly(DynamicAccessInfo accessInfo);
        bool HasDynamicAccess(DynamicAccessInfo accessInfo);
    }
}
