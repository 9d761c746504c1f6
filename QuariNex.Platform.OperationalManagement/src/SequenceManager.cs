/*
 * Hands out numbers from an ISequenceGenerator while caching a reserved block per sequence name
 * and key scope, so most calls need no generator round trip. Every public GetNext and GetNextList
 * overload funnels into the private GetNext<T>, which keeps one SequenceValue per SequenceKey in
 * seq. GetNextList takes a whole block at once and expands it. The rebuild methods rebuild on the
 * generator first and then drop the matching cached blocks.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using Core;

    public partial class SequenceManager : ISequenceManager
    {
        private const string EXCEPTION_PREFETCH_MESSAGE = "Invalid Prefetch value. Prefetch must be greater 0.";
        private const string EXCEPTION_PARAMS_MESSAGE = "Invalid Parameter Arguments.";
        private const int DEFAULT_PREFETCH = 1;

        private ISequenceGenerator _seqService;

        /// <summary>
        /// Cache of reserved blocks keyed by name plus the key string from BuildSequenceKey.
        /// RebuildSequence() replaces it wholesale, and it is not cleared when SeqService changes.
        /// </summary>
        protected Dictionary<SequenceKey, SequenceValue> seq;

        /// <summary>
        /// Initalizes a SequenceManager
        /// </summary>
        public SequenceManager(ISequenceGenerator aSeqService)
        {
            _seqService = aSeqService;
            seq = new Dictionary<SequenceKey, SequenceValue>();
        }

        /// <summary>
        /// Gets or Sets the Sequence Service
        /// </summary>
        public ISequenceGenerator SeqService
        {
            get
            {
                return _seqService;
            }
            set
            {
                _seqService = value;
            }
        }

        /// <summary>
        /// Returns the next value of the sequence.
        /// </summary>
        public T GetNext<T>(string sequenceName, int prefetch = 1, string sequencePK = null) where T : struct
        {
            // Overloads take either a sequencePK or scope keys, never both; the other is passed as
            // null, and the returned step is discarded.
            short? o;
            return GetNext<T>(sequenceName, false, out o, sequencePK, prefetch, null);
        }

        public T GetNext<T>(string sequenceName, params string[] keys) where T : struct
        {
            short? o;
            return GetNext<T>(sequenceName, false, out o, null, DEFAULT_PREFETCH, keys);
        }

        public T GetNext<T>(string sequenceName, int prefetch, params string[] keys) where T : struct
        {
            short? o;
            return GetNext<T>(sequenceName, false, out o, null, prefetch, keys);
        }

        public IList<T> GetNextList<T>(string sequenceName, int prefetch = 1, string sequencePK = null) where T : struct
        {
            return GetNextList<T>(sequenceName, sequencePK, prefetch, null);
        }

        public IList<T> GetNextList<T>(string sequenceName, int prefetch, params string[] keys) where T : struct
        {
            return GetNextList<T>(sequenceName, null, prefetch, keys);
        }

        public int GetNext(string sequenceName, int prefetch = 1, string sequencePK = null)
        {
            short? o;
            return GetNext<int>(sequenceName, false, out o, sequencePK, prefetch, null);
        }

        public int GetNext(string sequenceName, params string[] keys)
        {
            short? o;
            return GetNext<int>(sequenceName, false, out o, null, DEFAULT_PREFETCH, keys);
        }

        public int GetNext(string sequenceName, int prefetch, params string[] keys)
        {
            short? o;
            return GetNext<int>(sequenceName, false, out o, null, prefetch, keys);
        }

        public IList<int> GetNextList(string sequenceName, int prefetch = 1, string sequencePK = null)
        {
            return GetNextList<int>(sequenceName, sequencePK, prefetch, null);
        }

        public IList<int> GetNextList(string sequenceName, int prefetch, params string[] keys)
        {
            return GetNextList<int>(sequenceName, null, prefetch, keys);
        }

        /// <summary>
        /// Rebuilds all sequences
        /// </summary>
        public IList<int> RebuildSequence()
        {
           // The cache is dropped only after RebuildAll returns, so an exception from the
           // generator keeps the old blocks; afterwards every sequence fetches a fresh block on
           // next use.
           IList<int>  results = _seqService.RebuildAll();
            //alle SequenzenCaches löschen 
            seq = new Dictionary<SequenceKey, SequenceValue>();

            return results;
        }

        /// <summary>
        ///  Rebuilds the specified sequence.
        /// </summary>
        public bool RebuildSequence(string sequenceName)
        {
            return RebuildSequence(sequenceName, null);
        }

        /// <summary>
        /// Rebuilds the specified sequence per scope.
        /// <property name="keys">String pairs. First Value: EntityName, Second Value: Id</property>
        /// [EG_GRUPPE_ID,24]
        /// </summary>
        public bool RebuildSequence(string sequenceName, params string[] keys)
        {
            bool result;
            // Built the same way as in GetNext so that Remove hits the same cache entry. Only that
            // name and scope is dropped, and nothing is removed when the rebuild reports false.
            string keyString = BuildSequenceKey(keys);

            result = _seqService.RebuildSequence(sequenceName, keyString);

            if (result)
            {
                seq.Remove(new SequenceKey(sequenceName, keyString));
            }

            return result;
        }

        /// <summary>
        /// Takes a whole block through GetNext with returnList set, which returns the block's last
        /// value, then counts back by the step: last 15, step 1 and prefetch 5 give 11, 12, 13, 14,
        /// 15. Any T other than Int16, Int32 or Int64 yields an empty list.
        /// </summary>
        private IList<T> GetNextList<T>(string sequenceName, string sequencePK, int prefetch, params string[] keys) where T : struct
        {
            IList<T> retVals = new List<T>();

            short? vStep;
            T val = GetNext<T>(sequenceName, true, out vStep, sequencePK, prefetch, keys);
            // Widens the value to long through its string form, so one arithmetic path serves
            // every integer type.
            long lVal = long.Parse(val.ToString());

            var type = typeof(T);
            if (type.Equals(typeof(Int16)))
            {
                for (int i = prefetch - 1; i >= 0; i--)
                {
                    retVals.Add((T)(object)(Int16)((Int16)lVal - (i * vStep)));
                }
            }
            else if (type.Equals(typeof(Int32)))
            {
                for (int i = prefetch - 1; i >= 0; i--)
                {
                    retVals.Add((T)(object)(Int32)(lVal - (i * vStep)));
                }
            }
            else if (type.Equals(typeof(Int64)))
            {
                for (int i = prefetch - 1; i >= 0; i--)
                {
                    retVals.Add((T)(object)(Int64)(lVal - (i * vStep)));
                }
            }
            
            return retVals;
        }

        /// <summary>
        /// Called by public methods to get the next value from the DB
        /// </summary>
        /// <param name="sequenceName">Name of the sequence</param>
        /// <param name="returnList">True when a whole block of prefetch values is taken</param>
        /// <param name="oStep">Step of the sequence</param>
        /// <param name="sequencePK">Primary key of the sequence</param>
        /// <param name="prefetch">Number of values to fetch</param>
        /// <param name="keys">Key/value pairs of the scope, e.g. [EG_GRUPPE_ID,24]</param>
        private T GetNext<T>(string sequenceName, bool returnList, out short? oStep, string sequencePK, int prefetch, params string[] keys) where T : struct
        {

            if (prefetch <= 0)
            {
                throw new ArgumentException(EXCEPTION_PREFETCH_MESSAGE);
            }

            // Exception prevention: keys count must be even: every key must come with a value
            if (keys != null && (keys.Length % 2) != 0)
            {
                throw new ArgumentException(EXCEPTION_PARAMS_MESSAGE);
            }

            // get the sequence
            SequenceValue oVal;
            SequenceKey key;
            int decrement = 1;

            key = new SequenceKey(sequenceName, BuildSequenceKey(keys));

            // A list call consumes the whole prefetch block at once; a single call consumes one
            // value.
            if (returnList)
            {
                decrement = prefetch;
            }

            // take initialSequence when non was found
            if (!seq.ContainsKey(key))
            {
                // A new entry has step 1 and nothing reserved, so the refill below runs on first
                // use.
                oVal = new SequenceValue();
                seq.Add(key, oVal);
            }

            oVal = seq[key];

            // Refills when too few values remain; lastVal is the last value still reserved, and
            // only the missing count is requested. For example, NextVal 10, RemValues 2 and step 1
            // reserve 11 and 12, so with prefetch 5 the generator is asked for 3, and a contiguous
            // answer is 15, the last of 13 to 15.
            if ((oVal != null) && (oVal.RemValues < decrement))
            {
                long lastVal = oVal.NextVal + (oVal.RemValues * oVal.Step.Value);
                oVal.NextVal = _seqService.GetNext(key.Name, key.Keys, prefetch - oVal.RemValues, out oVal._step,sequencePK);
                // If the new block does not continue right after lastVal, a full prefetch block is
                // requested instead, and both the reserved values and the partial block go unused.
                // This only arises for list calls, since a single call refills only at zero.
                if (oVal.RemValues > 0 && oVal.NextVal != lastVal + ((prefetch - oVal.RemValues) * oVal.Step.Value))
                {
                    oVal.NextVal = _seqService.GetNext(key.Name, key.Keys, prefetch, out oVal._step,sequencePK);
                }
                // Rewinds NextVal to just before the block, treating the generator's result as the
                // block's last value: 15 - 1*5 = 10.
                oVal.RemValues = prefetch;
                oVal.NextVal -= (oVal.Step.Value * prefetch);
            }

            // For example, from 10 with step 1 and 5 reserved, a single call returns 11 and leaves
            // 4, and a list call of 5 returns 15 and leaves 0.
            oVal.NextVal += (decrement * oVal.Step.Value);
            oVal.RemValues -= decrement;

            oStep = oVal.Step;
            long nextVal = oVal.NextVal;
            // Any T other than Int16, Int32 or Int64 comes back as its default value, although the
            // cache has still advanced.
            T returnValue = new T();

            var type = returnValue.GetType();
            if (type.Equals(typeof(Int16)))
            {
                returnValue = (T)(object)(Int16)nextVal;
            }
            else if (type.Equals(typeof(Int32)))
            {
                returnValue = (T)(object)(Int32)nextVal;
            }
            else if (type.Equals(typeof(Int64)))
            {
                returnValue = (T)(object)nextVal;
            }

            return returnValue;
        }
    }
}
