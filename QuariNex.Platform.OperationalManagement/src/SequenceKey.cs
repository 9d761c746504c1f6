/*
 * Identifies a cached sequence by name and key string; as a dictionary key it relies on the
 * struct's default equality, which compares both strings.
 */
namespace QuariNex.Platform.OperationalManagement
{
    public struct SequenceKey
    {
        string _name;
        string _keys;

        /// <summary>
        /// Keys stays null, a scope distinct from any non-null key string.
        /// </summary>
        public SequenceKey(string name)
        {
            _name = name;
            _keys = null;
        }

        public SequenceKey(string name, string keys)
        {
            _name = name;
            _keys = keys;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Keys
        {
            get
            {
                return _keys;
            }
            set
            {
                _keys = value;
            }
        }
    }
}
