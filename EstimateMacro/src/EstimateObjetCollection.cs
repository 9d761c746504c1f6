/*
 * Holds an ordered list of EstimateObjectAdapter wrappers built from an IEstObject array and lifts
 * the adapter's cost properties and arithmetic operators to the whole list. Costs are sums over
 * the members, recomputed on each read. Each operator applies the matching adapter operator to
 * every member and stores the result back in the same slot. Because the adapter operators edit
 * details in place, the members' underlying objects change, and the same collection instance is
 * returned.
 */
using EstimateMacro;
using System.Collections.Generic;

namespace EstimateMacro
{
    public class EstimateObjetCollection
    {
        /// <summary>
        /// Owned list exposed directly by EstObjects, so callers can add or remove members.
        /// </summary>
        List<EstimateObjectAdapter> _objects = new List<EstimateObjectAdapter>();
        private double _lcost;
        private double _mcost;
        private double _pcost;

        /// <summary>
        /// A null array gives an empty collection; each element gets its own new adapter.
        /// </summary>
        public EstimateObjetCollection(IEstObject[] objs)
        {
            if (objs != null)
            {
                foreach (IEstObject item in objs)
                {
                    _objects.Add(new EstimateObjectAdapter(item));
                }
            }
        }
        public List<EstimateObjectAdapter> EstObjects
        {
            get { return _objects; }
        }

        /// <summary>
        /// Sum of the members' LCOST values; 0 when the collection is empty.
        /// </summary>
        public double LCOST
        {
            get
            {
                this._lcost = 0;
                foreach (EstimateObjectAdapter item in this.EstObjects)
                {
                    this._lcost += item.LCOST;
                }
                return this._lcost;
            }
        }

        /// <summary>
        /// Same pattern as LCOST for material cost; PCOST below does the same for plant.
        /// </summary>
        public double MCOST
        {
            get
            {
                this._mcost = 0;
                foreach (EstimateObjectAdapter item in this.EstObjects)
                {
                    this._mcost += item.MCOST;
                }
                return this._mcost;
            }
        }

        public double PCOST
        {
            get
            {
                this._pcost = 0;
                foreach (EstimateObjectAdapter item in this.EstObjects)
                {
                    this._pcost += item.PCOST;
                }
                return this._pcost;
            }
        }


        #region  -- 运算符号重载  --

        /// <summary>
        /// Adding 0 returns at once; otherwise every member's detail quantities are raised by the
        /// amount.
        /// </summary>
        public static EstimateObjetCollection operator +(EstimateObjetCollection obj, double quantity)
        {
            if (obj == null || 0 == quantity)
            {
                return obj;
            }
            for (int i = 0; i < obj.EstObjects.Count; i++)
            {
                obj.EstObjects[i] = obj.EstObjects[i] + quantity;
            }
            return obj;
        }
        public static EstimateObjetCollection operator +(double quantity, EstimateObjetCollection obj)
        {
            return obj + quantity;
        }

        /// <summary>
        /// Merges obj's details into every member in turn through adapter + adapter, so each member
        /// receives obj's quantities. For IDs a member lacks, AddDetail receives obj's own detail
        /// objects.
        /// </summary>
        public static EstimateObjetCollection operator +(EstimateObjetCollection objs, EstimateObjectAdapter obj)
        {
            if (obj == null || objs == null)
            {
                return objs;
            }
            for (int i = 0; i < objs.EstObjects.Count; i++)
            {
                objs.EstObjects[i] = objs.EstObjects[i] + obj;
            }
            return objs;
        }

        public static EstimateObjetCollection operator -(EstimateObjetCollection obj, double quantity)
        {
            if (obj == null || 0 == quantity)
            {
                return obj;
            }
            for (int i = 0; i < obj.EstObjects.Count; i++)
            {
                obj.EstObjects[i] = obj.EstObjects[i] - quantity;
            }
            return obj;
        }

        public static EstimateObjetCollection operator -(EstimateObjetCollection objs, EstimateObjectAdapter obj)
        {
            if (obj == null || objs == null)
            {
                return objs;
            }
            // Multiplying by -1 negates obj's detail quantities in place, and the addition then
            // merges those negated amounts into every member, subtracting obj from each. Example:
            // obj A=2 becomes A=-2, so a member with A=5 ends at A=3.
            objs = objs + (-1) * obj;
            // A detail of obj that no member's Details now holds by reference has its sign flipped
            // back to undo the -1 scaling. Details that were added into a member keep their
            // negative quantity.
            foreach (IEstDetail d in obj.Details)
            {
                if (!objs.EstObjects.Exists(o => o.Details.Exists(x => x == d)))
                {
                    d.Quantity = -d.Quantity;
                }
            }
            return objs;
        }

        /// <summary>
        /// No zero check here: multiplying by 0 sets every member detail quantity to 0.
        /// </summary>
        public static EstimateObjetCollection operator *(EstimateObjetCollection obj, double quantity)
        {
            if (obj == null)
            {
                return obj;
            }
            for (int i = 0; i < obj.EstObjects.Count; i++)
            {
                obj.EstObjects[i] = obj.EstObjects[i] * quantity;
            }
            return obj;
        }
        public static EstimateObjetCollection operator *(double quantity, EstimateObjetCollection obj)
        {
            return obj * quantity;
        }

        /// <summary>
        /// A divisor of exactly 0 returns the collection unchanged.
        /// </summary>
        public static EstimateObjetCollection operator /(EstimateObjetCollection obj, double quantity)
        {
            if (obj == null)
            {
                return obj;
            }
            if(0 == quantity)
            {
                return obj;
            }
            for (int i = 0; i < obj.EstObjects.Count; i++)
            {
                obj.EstObjects[i] = obj.EstObjects[i] / quantity;
            }
            return obj;
        }

        #endregion



    }
}
