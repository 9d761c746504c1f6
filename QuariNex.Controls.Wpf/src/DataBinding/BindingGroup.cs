/*
 * Wraps a sequence of items together with a text parameter and works out what type of element the
 * sequence holds. Enumerating the group passes straight through to the wrapped items. The element
 * type comes from the sequence's first generic type argument, or failing that from the runtime
 * type of its first item, and ToString uses it to build a localized caption.
 */
using System;
using System.Collections;
using QuariNex.Controls.Wpf.Interfaces;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf.DataBinding
{
    public class BindingGroup : IEnumerable, IBindingGroup
    {
        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public string Parameter { get; private set; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IEnumerable Items { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingGroup"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="parameter">The parameter.</param>
        public BindingGroup(IEnumerable items, string parameter)
        {
            // The sequence is kept as given, so enumerating the group reflects later changes to
            // it.
            this.Items = items;
            this.Parameter = parameter;
        }
        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        public Type ElementType
        {
            get
            {
                // Recomputed on every read, so it may change if the first item of a non-generic
                // sequence changes.
                return GetElementType(this.Items);
            }
        }
        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <param name="enumerable">The enumerable.</param>
        /// <returns></returns>
        public static Type GetElementType(IEnumerable enumerable)
        {
            // Uses the runtime type of the sequence, not the static type of the argument.
            Type enumerableType = enumerable.GetType();
            Type elementType = null;

            if (enumerableType.IsGenericType)
            {
                Type[] genericArguments = enumerableType.GetGenericArguments();

                if (genericArguments.Length > 0)
                {
                    // Takes the first generic argument: List<string> gives string, while
                    // Dictionary<int, string> gives int rather than the pair type.
                    elementType = genericArguments[0];
                }
            }

            if (elementType == null)
            {
                // Arrays and other non-generic sequences land here, so string[] yields the runtime
                // type of its first element, which may be a subtype.
                IEnumerator enumerator = enumerable.GetEnumerator();

                if (enumerator.MoveNext())
                {
                    if(enumerator.Current != null)
                    {
                        elementType = enumerator.Current.GetType();
                    }
                }
            }

            // Null for a non-generic sequence that is empty or whose first item is null.
            return elementType;
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        #endregion

        public override string ToString()
        {
            Type elementType = this.ElementType ?? typeof(object);
            return String.Format(Resources.ControlsWpf_TXT_BindingGroupOf, elementType.FullName);
        }
    }

}
