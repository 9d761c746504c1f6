using System;
using System.Collections.Generic;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Common
{
    /// <summary>
    /// Represents a generic message container base class
    /// </summary>
    /// <seealso cref="QuariNex.Platform.Core.IMessageContainer" />
    public class MessageContainer : IMessageContainer
    {
        private Dictionary<Enum, object> _enumValues;
        /// <summary>
        /// Represent a container to extend properties of message base class.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <returns></returns>
        public object this[Enum name]
        {
            get
            {
                object obj = null;
                _enumValues.TryGetValue(name, out obj);
                return obj;

            }
            set
            {
                _enumValues[name] = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageContainer"/> class.
        /// </summary>
        public MessageContainer()
        {
            _enumValues = new Dictionary<Enum, object>();
        }

        /// <summary>
        /// Counts the stored properties.
        /// </summary>
        /// <returns>the count of properties</returns>
        public int Dump()
        {
            int retVal = 0;
            foreach(Enum key in _enumValues.Keys)
            {
                retVal++;
            }
            return retVal;
        }
    }
}
