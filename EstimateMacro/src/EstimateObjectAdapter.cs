/*
 * Wraps an IEstObject so macro code can read labor, material and plant costs and combine estimate
 * objects with ordinary arithmetic operators. Reads and detail edits pass straight through to the
 * wrapped object. The cost properties recompute from the current details on every read. Every
 * operator edits detail quantities in place and returns the adapter it was given (the left one
 * when both sides are adapters) rather than a new object, so an expression such as a + b also
 * changes a. When an operand is null, the operator returns its first adapter argument, possibly
 * null, without changing anything.
 */
using EstimateMacro;
using System.Collections.Generic;

namespace EstimateMacro
{
   public class EstimateObjectAdapter: IEstObject
   {
       /// <summary>
       /// The wrapped object; every IEstObject member and AddDetail, RemoveDetail and ReplaceDetail
       /// forward to it, so edits made through the adapter land on it.
       /// </summary>
       protected IEstObject _estimateObject;
       /// <summary>
       /// Scratch accumulators for LCOST, MCOST and PCOST; each getter resets its field to zero and
       /// sums again, so no earlier value carries over.
       /// </summary>
       private double _lcost;
       private double _mcost;
       private double _pcost;

       public EstimateObjectAdapter(IEstObject estobject)
        {
            this._estimateObject = estobject;
        }

       #region -- IEstObject  --
       public List<IEstDetail> Details
       {
           get { return this._estimateObject.Details; }
       }

       public string ID
       {
           get { return _estimateObject.ID; }
       }

       public double Quantity
       {
           get { return this._estimateObject.Quantity; }
           set { this._estimateObject.Quantity = value; }
       }

       public double UnitRate
       {
           get { return this._estimateObject.UnitRate; }
       }

       public string Name
       {
           get { return this._estimateObject.Name; }
       }
       #endregion

       /// <summary>
       /// Labor cost: each labor detail contributes UnitRate × its Quantity × this object's
       /// Quantity. For example, rate 10, detail quantity 2 and object quantity 3 give 60. A detail
       /// flagged as both labor and material counts in both totals, and no labor details gives 0.
       /// </summary>
       public double LCOST
       {
           get
           {
                this._lcost = 0;
                foreach (IEstDetail item in this.Details)
                {
                    if (item.IsLabor)
                    {
                        this._lcost += (item.UnitRate * item.Quantity * this.Quantity);
                    }
                }
               return this._lcost;
           }
       }

       /// <summary>
       /// Same sum as LCOST, restricted to details whose IsMaterial is true.
       /// </summary>
       public double MCOST
       {
           get
           {
               this._mcost = 0;
               foreach (IEstDetail item in this.Details)
               {
                   if (item.IsMaterial)
                   {
                       this._mcost += (item.UnitRate * item.Quantity * this.Quantity);
                   }
               }
               return this._mcost;
           }
       }

       /// <summary>
       /// Same sum as LCOST, restricted to details whose IsPlant is true.
       /// </summary>
       public double PCOST
       {
           get
           {
               this._pcost = 0;

               foreach (IEstDetail item in this.Details)
               {
                   if (item.IsPlant)
                   {
                       this._pcost += (item.UnitRate * item.Quantity * this.Quantity);
                   }
               }
               return this._pcost;
           }
       }

       #region  -- operator  --

       /// <summary>
       /// Adds the amount to every detail quantity, not to the object's own Quantity: details at 2
       /// and 5 plus 1 become 3 and 6.
       /// </summary>
       public static EstimateObjectAdapter operator + (EstimateObjectAdapter obj, double quantity)
       {
           if (obj == null)
           {
               return obj;
           }
           foreach (IEstDetail item  in obj.Details)
           {
               item.Quantity += quantity;
           }
           return obj;
       }

       /// <summary>
       /// Lets the amount appear on the left; forwards to the adapter-first form.
       /// </summary>
       public static EstimateObjectAdapter operator + (double quantity, EstimateObjectAdapter obj)
       {
           return obj + quantity;
       }

       /// <summary>
       /// Merges obj2's details into obj by ID. The first detail of obj with a given ID is the
       /// target for that ID, and a matching obj2 detail adds its quantity to it. An unmatched obj2
       /// detail is passed itself to obj.AddDetail and recorded, so a later obj2 detail with the
       /// same ID adds into that object. Example: obj A=2 with obj2 A=3 and B=1 gives obj A=5 plus
       /// detail B=1.
       /// </summary>
       public static EstimateObjectAdapter operator + (EstimateObjectAdapter obj, EstimateObjectAdapter obj2)
       {
           if (obj == null || obj2 == null)
           {
               return obj;
           }
           Dictionary<string, IEstDetail> dict = new Dictionary<string,IEstDetail>();
           dict.Clear();
           foreach(IEstDetail d in obj.Details)
           {
               if (!dict.ContainsKey(d.ID))
               {
                   dict.Add(d.ID, d);
               }
           }
           IEstDetail item;
           foreach (IEstDetail d2 in obj2.Details)
           {
               if (dict.ContainsKey(d2.ID))
               {
                   item = dict[d2.ID];
                   item.Quantity += d2.Quantity;
               }
               else
               {
                   dict.Add(d2.ID, d2);
                   obj.AddDetail(d2);
               }
           }
           return obj;
       }

       /// <summary>
       /// Merges each adapter of the collection into obj in turn using the adapter + adapter rule;
       /// an empty collection leaves obj as it is.
       /// </summary>
       public static EstimateObjectAdapter operator + (EstimateObjectAdapter obj, EstimateObjetCollection objs)
       {
           if (obj == null || objs == null)
           {
               return obj;
           }
           foreach (EstimateObjectAdapter item in objs.EstObjects)
           {
               obj = obj + item;
           }
           return obj;
       }

       /// <summary>
       /// Subtracts the amount from every detail quantity; the object's own Quantity is not
       /// touched.
       /// </summary>
       public static EstimateObjectAdapter operator - (EstimateObjectAdapter obj, double quantity)
       {
           if (obj == null)
           {
               return obj;
           }
           foreach (IEstDetail item in obj.Details)
           {
               item.Quantity -= quantity;
           }
           return obj;
       }


       /// <summary>
       /// Mirror of adapter + adapter: a matching ID subtracts obj2's quantity from obj's detail.
       /// An unmatched obj2 detail has its own Quantity negated in place before being added to obj,
       /// so obj2 changes too. Example: obj A=5 with obj2 A=2 and B=1 gives obj A=3 plus B=-1, and
       /// obj2's B now reads -1.
       /// </summary>
       public static EstimateObjectAdapter operator - (EstimateObjectAdapter obj, EstimateObjectAdapter obj2)
       {
           if (obj == null || obj2 == null)
           {
               return obj;
           }
           Dictionary<string, IEstDetail> dict = new Dictionary<string, IEstDetail>();
           foreach (IEstDetail d in obj.Details)
           {
               if (!dict.ContainsKey(d.ID))
               {
                   dict.Add(d.ID, d);
               }
           }
           foreach (IEstDetail d2 in obj2.Details)
           {
               if (dict.ContainsKey(d2.ID))
               {
                   dict[d2.ID].Quantity -= d2.Quantity;
               }
               else
               {
                   d2.Quantity = -d2.Quantity;
                   dict.Add(d2.ID, d2);
                   obj.AddDetail(d2);
               }
           }
           return obj;
       }


       /// <summary>
       /// Subtracts each collection member from obj in turn with the adapter - adapter rule.
       /// </summary>
       public static EstimateObjectAdapter operator - (EstimateObjectAdapter obj, EstimateObjetCollection objs)
       {
           if (obj == null || objs == null)
           {
               return obj;
           }
           foreach (EstimateObjectAdapter item in objs.EstObjects)
           {
               obj = obj - item;
           }
           return obj;
       }

       /// <summary>
       /// Scales every detail quantity by the factor; multiplying by -1 flips signs, which the
       /// collection's minus operator relies on.
       /// </summary>
       public static EstimateObjectAdapter operator * (EstimateObjectAdapter obj, double quantity)
       {
           if (obj == null)
           {
               return obj;
           }
           foreach (IEstDetail item in obj.Details)
           {
               item.Quantity *= quantity;
           }
           return obj;
       }

       public static EstimateObjectAdapter operator * (double quantity, EstimateObjectAdapter obj)
       {
           return obj * quantity;
       }

       /// <summary>
       /// Divides every detail quantity; a divisor of exactly 0 returns the adapter unchanged
       /// instead of producing infinities.
       /// </summary>
       public static EstimateObjectAdapter operator / (EstimateObjectAdapter obj, double quantity)
       {
           if (obj == null)
           {
               return obj;
           }
           if(0 == quantity)
           {
               return obj;
           }
           foreach (IEstDetail item in obj.Details)
           {
               item.Quantity /= quantity;
           }
           return obj;
       }

        #endregion

        #region  -- operated method  --

        /// <summary>
        /// Detail edits forward to the wrapped object; the merging operators above add details
        /// through this method.
        /// </summary>
        public void AddDetail(IEstDetail detail)
        {
            this._estimateObject.AddDetail(detail);
        }

        public void AddDetail(int index, IEstDetail detail)
        {
            this._estimateObject.AddDetail(index, detail);
        }

        public void RemoveDetail(IEstDetail detail)
        {
            this._estimateObject.RemoveDetail(detail);
        }

        public void ReplaceDetail(IEstDetail oldDetail, IEstDetail newDetail)
        {
            this._estimateObject.ReplaceDetail(oldDetail, newDetail);
        }
        #endregion

    }
}
