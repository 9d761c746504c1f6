using System;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Logic
{
    /// <summary>
    /// Model of a process step of a module (wraps its process step data).
    /// </summary>
    public class ProcessStepModel : ModelBase
    {
        public IProcessstepData Value { get; set; }

        public int Id
        {
            get { return Value.ID; }
            set { Value.ID = value; }
        }

        public int ModuleId
        {
            get { return Value.ModuleID; }
            set { Value.ModuleID = value; }
        }

        public string Text
        {
            get { return Value.Description; }
            set { Value.Description = value; }
        }

        public int Sort
        {
            get { return Value.Sorting; }
            set { Value.Sorting = value; }
        }

        public int Version
        {
            get { return Value.Version; }
            set { Value.Version = value; }
        }

        public bool IsNew
        {
            get { return Value.IsNew; }
            set { Value.IsNew = value; }
        }

        public bool IsDirty
        {
            get { return Value.IsDirty; }
            set { Value.IsDirty = value; }
        }

        public bool IsDelete
        {
            get { return Value.IsDelete; }
            set { Value.IsDelete = value; }
        }

        /// <summary>
        /// Whether the step is the one shown (not stored).
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Whether the step is the first of the bar (not stored).
        /// </summary>
        public bool IsRoot { get; set; }

        /// <summary>
        /// Copies the values of another step model into this one.
        /// </summary>
        public void Assign(ProcessStepModel model)
        {
            if (model == null || model.Value == null)
            {
                return;
            }
            if (Value == null)
            {
                Value = (IProcessstepData)Activator.CreateInstance(model.Value.GetType());
            }
            Value.Assign(model.Value);
            IsActive = model.IsActive;
            IsRoot = model.IsRoot;
        }
    }
}
