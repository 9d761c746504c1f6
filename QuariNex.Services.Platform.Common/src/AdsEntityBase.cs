/*
 * Holds the common directory attributes of a user or group and keeps a process-wide index from
 * lower-cased distinguished name to the first object given that name. Setting DistinguishedName
 * registers the object. LookUpEntity later turns a collection of DN strings, such as a group's
 * member list or a user's memberOf, back into those registered objects, so lookups only find
 * entities that were converted earlier.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Common
{
    public class AdsEntityBase : IAdsEntityBase
    {
		/// <summary>
		/// Shared by every instance and subclass, and only ever added to. Keys are lower-cased, so
		/// DNs that differ only in case map to one entry.
		/// </summary>
		private static Dictionary<string, AdsEntityBase> s_dicStorage = new Dictionary<string, AdsEntityBase>();
        public DateTime ModifyTimeStamp { set; get; }
        public string ObjectSid { set; get; }
        public string Mail { set; get; }
        public string Description { set; get; }
        public string Name { set; get; }

        private string _distinguishedName;
        public string DistinguishedName 
        { 
            get
            {
                return _distinguishedName;
            }
            set
            {
                try
                {
                    // For a duplicate DN the first registered object is kept; the new object still
                    // stores the value below but is not indexed.
                    if(s_dicStorage.ContainsKey(value.ToLower()) == false)
                    {
                        s_dicStorage.Add(value.ToLower(), this);
                    }

                    _distinguishedName = value;
                }
                catch
                {
                    throw new Exception();
                }
            }
        }        

        /// <summary>
        /// Keys with no registered entity are skipped, so the result can be shorter than keyList. A
        /// null collection gives an empty list.
        /// </summary>
        internal static List<IAdsEntityBase> LookUpEntity(PropertyValueCollection keyList)
        {
            List<IAdsEntityBase> lstEntity = new List<IAdsEntityBase>();

            if(keyList == null)
            {
                return new List<IAdsEntityBase>();
            }

            AdsEntityBase value = null;
            foreach (string oneKey in keyList)
            {
                if (s_dicStorage.TryGetValue(oneKey.ToLower(), out value))
                {
                    lstEntity.Add(value);
                }
            }

            return lstEntity;
        }        
    }
}
