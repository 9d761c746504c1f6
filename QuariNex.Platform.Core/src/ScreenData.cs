/*
 * Stored screen settings: process steps of a module and the layouts users keep for them.
 */
using System;

namespace QuariNex.Platform.Core
{
    public interface IVersionInfoData
    {
        /// <summary>
        /// UpdatedAt and UpdatedBy are nullable while InsertedAt and InsertedBy are not, so a
        /// record that has never been updated can hold null in the update fields.
        /// </summary>
        DateTime InsertedAt { get; set; }
        int InsertedBy { get; set; }
        DateTime? UpdatedAt { get; set; }
        int? UpdatedBy { get; set; }
        int Version { get; set; }
    }

    public interface IModificationInfoData
    {
        bool IsDelete { get; set; }
        bool IsNew { get; set; }
        bool IsDirty { get; set; }
    }

    /// <summary>
    /// The blob keeps its version and modification info in separate objects, apart from the data of
    /// whatever record holds it.
    /// </summary>
    public interface IBlobData
    {
        int ID { get; set; }
        byte[] Data { get; set; }
        IVersionInfoData VersionInfoData { get; set; }
        IModificationInfoData ModificationInfoData { get; set; }
    }

    public interface IStringKeyValuePairData
    {
        string Key { get; set; }
        string Value { get; set; }
    }

    /// <summary>
    /// The process step keeps its version fields and its IsDelete, IsNew and IsDirty flags flat on
    /// itself, whereas the layout below groups the version fields into VersionInfoData but keeps
    /// the three flags flat.
    /// </summary>
    public interface IProcessstepData
    {
        int ID { get; set; }
        int ModuleID { get; set; }
        string Description { get; set; }
        /// <summary>
        /// DescriptionTr is an int? next to the string Description, so a step can have no value in
        /// it.
        /// </summary>
        int? DescriptionTr { get; set; }
        int Sorting { get; set; }
        bool IsDelete { get; set; }
        bool IsDirty { get; set; }
        bool IsNew { get; set; }
        string Culture { get; set; }
        int Language { get; set; }
        DateTime InsertedAt { get; set; }
        int InsertedBy { get; set; }
        DateTime? UpdatedAt { get; set; }
        int? UpdatedBy { get; set; }
        int Version { get; set; }
        void Assign(IProcessstepData item);
    }

    public interface IProcessstepLayoutData
    {
        int ID { get; set; }
        int ProcessStepId { get; set; }
        /// <summary>
        /// UserId is nullable, so a layout need not belong to any user id, while ProcessStepId
        /// always holds one.
        /// </summary>
        int? UserId { get; set; }
        string Description { get; set; }
        int? DescriptionTr { get; set; }
        int Sorting { get; set; }
        /// <summary>
        /// The layout's content sits in an IBlobData that carries its own version and modification
        /// info, apart from the layout's VersionInfoData.
        /// </summary>
        IBlobData Data { get; set; }
        string Culture { get; set; }
        int Language { get; set; }
        IVersionInfoData VersionInfoData { get; set; }
        bool IsDelete { get; set; }
        bool IsDirty { get; set; }
        bool IsNew { get; set; }
    }
}
