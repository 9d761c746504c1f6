/*
 * Filters property items with a set of predicate delegates combined by mode: Inclusive accepts an
 * item when any predicate accepts it, Exclusive only when all do. Subclasses fix the item type;
 * conditions are added and removed by delegate equality, and Evaluate applies whichever mode is
 * current.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Controls.Wpf
{
    public enum DisplaySchemaModes
    {
        Inclusive,
        Exclusive
    }

    public abstract class DisplaySchema<T> where T : PropertyItem
    {
        /// <summary>
        /// A HashSet, so adding a delegate equal to one already stored (same method and target) is
        /// refused and AddCondition returns false.
        /// </summary>
        private readonly HashSet<Func<T, bool>> conditions = new HashSet<Func<T, bool>>();
        /// <summary>
        /// Defaults to Inclusive, the first enum value, when the parameterless constructor is used.
        /// </summary>
        private DisplaySchemaModes mode;

        public DisplaySchema() { }
        public DisplaySchema(DisplaySchemaModes mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Enumerates the live set lazily; changing conditions while iterating throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<Func<T, bool>> Conditions
        {
            get
            {
                foreach (Func<T, bool> condition in this.conditions)
                {
                    yield return condition;
                }
            }
        }
        public DisplaySchemaModes Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public bool IsEmpty
        {
            get { return this.conditions.Count == 0; }
        }

        public bool AddCondition(Func<T, bool> condition)
        {
            return this.conditions.Add(condition);
        }
        public bool ContainsCondition(Func<T, bool> condition)
        {
            return this.conditions.Contains(condition);
        }
        public bool RemoveCondition(Func<T, bool> condition)
        {
            return this.conditions.Remove(condition);
        }
        public void Reset()
        {
            this.conditions.Clear();
        }

        public bool Evaluate(T target)
        {
            switch (mode)
            {
            case DisplaySchemaModes.Inclusive:
                return EvaluateInclusive(target);
            case DisplaySchemaModes.Exclusive:
                return EvaluateExclusive(target);
            default:
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Stops at the first predicate that accepts the item; with no conditions nothing matches
        /// and the result is false.
        /// </summary>
        bool EvaluateInclusive(T target)
        {
            foreach (Func<T, bool> filter in conditions)
            {
                if (filter(target))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Stops at the first predicate that rejects the item; with no conditions the result is
        /// true.
        /// </summary>
        bool EvaluateExclusive(T target)
        {
            foreach (Func<T, bool> filter in conditions)
            {
                if (!filter(target))
                    return false;
            }
            return true;
        }
    }
}
