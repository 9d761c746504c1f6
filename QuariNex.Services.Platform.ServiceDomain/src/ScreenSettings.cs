/*
 * Defines the data contracts for process steps and their screen layouts. ProcessStepData is a step
 * record with audit fields and change flags; request and response wrappers read steps by module
 * and update lists of them. ProcessStepLayoutData is a layout record with an optional blob and
 * required version info, and it has its own read and update wrappers. Both records implement
 * interfaces from the core library, so code written against those interfaces can use them. Assign
 * copies one ProcessStepData into another field by field, and the layout record maps its
 * interface-typed properties onto its concrete serialized ones.
 */
using System;
using System.Runtime.Serialization;

using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.ServiceDomain
{
    #region Contracts.ScreenSettings.GetProcessStepsRequest

    [DataContract]
	public class ProcessStepData : IProcessstepData
    {
		[DataMember(IsRequired = true)]
		public Int32 ID {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 ModuleID {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String Description {
			get;
			set;
		}

	    /// <summary>
	    /// Optional and nullable, so an absent element and an explicit nil both end up as null.
	    /// </summary>
	    [DataMember(IsRequired = false)]
	    public Int32? DescriptionTr {
		    get;
		    set;
	    }


	    [DataMember(IsRequired = true)]
		public Int32 Sorting {
			get;
			set;
		}

		/// <summary>
		/// IsDelete, IsDirty and IsNew are all required, so every step in a message must state all
		/// three flags.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Boolean IsDelete {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsDirty {
			get;
			set;
		}


		[DataMember(IsRequired = true)]
		public Boolean IsNew {
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public String Culture {
			get;
			set;
		}

		/// <summary>
		/// Optional but not nullable: an absent element gives 0, so 0 cannot be told apart from a
		/// missing language.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Int32 Language {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public DateTime InsertedAt {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 InsertedBy {
			get;
			set;
		}

		/// <summary>
		/// The update audit fields are optional and nullable, while the insert audit fields above
		/// are required.
		/// </summary>
		[DataMember(IsRequired = false)]
		public DateTime? UpdatedAt {
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public Int32? UpdatedBy {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 Version {
			get;
			set;
		}

		/// <summary>
		/// Copies every serialized field from item when it is a ProcessStepData. For any other
		/// IProcessstepData implementation, or for null, the as-cast gives null and this instance
		/// stays unchanged. The copy is shallow, but strings are immutable, so later changes to
		/// item do not show here. For example, assigning from a step with ID 5 and Version 3 gives
		/// this instance ID 5, Version 3 and the same flags, overwriting its own values.
		/// </summary>
		public void Assign(IProcessstepData item)
		{		    

			ProcessStepData procStepData = item as ProcessStepData;
		    if (procStepData != null)
		    {
				this.Culture = procStepData.Culture;
				this.Description = procStepData.Description;
				this.DescriptionTr = procStepData.DescriptionTr;
				this.ID = procStepData.ID;
				this.Language = procStepData.Language;
				this.ModuleID = procStepData.ModuleID;
				this.Sorting = procStepData.Sorting;
				this.Version = procStepData.Version;
				this.IsDelete = procStepData.IsDelete;
				this.IsDirty = procStepData.IsDirty;
				this.IsNew = procStepData.IsNew;
				this.InsertedAt = procStepData.InsertedAt;
				this.InsertedBy = procStepData.InsertedBy;
				this.UpdatedAt = procStepData.UpdatedAt;
				this.UpdatedBy = procStepData.UpdatedBy;
            }              
        }
    }
	#endregion
	#region GetProcessSteps * changed to GetProcessStapsStructure

	/// <summary>Request Structure für die <b>GetProcessStepsStructure</b> Action.
	/// </summary>
	[DataContract]
	public class GetProcessStepsRequest
	{
		[DataMember(IsRequired = true)]
		public Int32 ModuleID
		{
			get;
			set;
		}
	}

	

	#endregion

	#region GetProcessSteps

	/// <summary>Response Structure für die <b>GetProcessStepsStructure</b> Action.
	/// </summary>
	[DataContract]
	public class GetProcessStepsResponse
	{
		[DataMember(IsRequired = true)]
		public ProcessStepData[] ProcessStepDataList
		{
			get;
			set;
		}

	}
    #endregion

	#region UpdateProcessSteps

	/// <summary>Request Structure für die <b>UpdateProcessSteps</b> Action.
	/// </summary>
	[DataContract]
	public class UpdateProcessStepsRequest
	{
		[DataMember(IsRequired = true)]
		public ProcessStepData[] ProcessStepDataList
		{
			get;
			set;
		}

	}

	/// <summary>Response Structure für die <b>UpdateProcessSteps</b> Action.
	/// </summary>
	[DataContract]
	public class UpdateProcessStepsResponse
	{
		[DataMember(IsRequired = true)]
		public ProcessStepData[] ProcessStepDataList
		{
			get;
			set;
		}

	}
	#endregion

	#region GetProcessStepLayout

	[DataContract]
	public class ProcessStepLayoutData : IProcessstepLayoutData
	{
		[DataMember(IsRequired = true)]
		public Int32 ID
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 ProcessStepId
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public Int32? UserId
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String Description
		{
			get;
			set;
		}

        [DataMember(IsRequired = false)]
        public Int32? DescriptionTr
        {
            get;
            set;
        }

		[DataMember(IsRequired = true)]
		public Int32 Sorting
		{
			get;
			set;
		}

		/// <summary>
		/// Optional, so a layout may travel without its blob; Data is then null.
		/// </summary>
		[DataMember(IsRequired = false)]
        public BlobData Data
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public String Culture
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public Int32 Language
		{
			get;
			set;
		}

		/// <summary>
		/// Required, so the element must appear in every layout message, though it may be nil.
		/// </summary>
		[DataMember(IsRequired = true)]
		public VersionInfoData VersionInfoData
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsDelete
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsDirty
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsNew
		{
			get;
			set;
		}

        /// <summary>
        /// Explicit implementation that exposes the concrete BlobData through the interface type;
        /// the setter keeps value only when it is a BlobData, and otherwise Data becomes null.
        /// </summary>
        IBlobData IProcessstepLayoutData.Data
        {
            get
            {
                return this.Data;
            }
            set
            {
                this.Data = value as BlobData;
            }
        }

        /// <summary>
        /// Same mapping for version info: a value that is not a VersionInfoData is stored as null.
        /// </summary>
        IVersionInfoData IProcessstepLayoutData.VersionInfoData
	    {
	        get
	        {
                return this.VersionInfoData;
	        }
	        set
	        {
                this.VersionInfoData = value as VersionInfoData;
	        }
	    }
	}

	[DataContract]
	public class GetProcessStepLayoutsRequest
	{
		[DataMember(IsRequired = true)]
		public Int32 ProcessStepId
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 UserId
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Carries a single layout, while UpdateProcessStepLayoutsResponse returns an array of layouts.
	/// </summary>
	[DataContract]
	public class UpdateProcessStepLayoutRequest
	{
		[DataMember(IsRequired = true)]
		public ProcessStepLayoutData ProcessStepLayoutData
		{
			get;
			set;
		}
	}

	[DataContract]
	public class GetProcessStepLayoutsResponse
	{
		[DataMember(IsRequired = true)]
		public ProcessStepLayoutData[] ProcessStepLayoutDataList
		{
			get;
			set;
		}
	}

	[DataContract]
	public class UpdateProcessStepLayoutsResponse
	{
		[DataMember(IsRequired = true)]
		public ProcessStepLayoutData[] ProcessStepLayoutDataList
		{
			get;
			set;
		}
	}
	#endregion
}
