/*
 * Mutable cache entry for one sequence scope, as SequenceManager uses it: NextVal is the last
 * value handed out, Step the increment, and RemValues how many values after NextVal are still
 * reserved.
 */
namespace QuariNex.Platform.OperationalManagement
{
    public class SequenceValue
    {
        long _nextVal;
        /// <summary>
        /// An internal field rather than only the property, so SequenceManager can pass it as the
        /// generator's out argument; it starts at 1 for a new entry.
        /// </summary>
        internal short? _step = 1;
        int _remValues;
        public SequenceValue()
        { 
        }

        public SequenceValue(short? step)
        {
            _step = step;
        }

        public SequenceValue(long nextVal, short? step)
        {
            _nextVal = nextVal;
            _step = step;
        }

        public SequenceValue(long nextVal, short? step, int prefetch)
        {
            _nextVal = nextVal;
            _step = step;

            _remValues = prefetch;
        }

        public long NextVal
        {
            get
            {
                return _nextVal;
            }
            set
            {
                _nextVal = value;
            }
        }

        public short? Step
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
            }
        }

        public int RemValues
        {
            get
            {
                return _remValues;
            }
            set
            {
                _remValues = value;
            }
        }
    }
}
