/*
 * Orders property items by the Order of their PropertyOrderAttribute and then by property name. An
 * item with no attributes, or without that attribute, counts as Order 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuariNex.Controls.Wpf.Metadata;

namespace QuariNex.Controls.Wpf.PropertyEditing
{
    public class PropertyItemComparer : IComparer<PropertyItem>
    {
        public virtual int Compare(PropertyItem left, PropertyItem right)
        {
            int nLeftPropertyOrder = 0;
            if (left.Attributes != null)
            {
                PropertyOrderAttribute propertyOrderLeft = left.GetAttribute<PropertyOrderAttribute>();
                if (propertyOrderLeft != null)
                {
                    nLeftPropertyOrder = propertyOrderLeft.Order;
                }
            }

            int nRightPropertyOrder = 0;
            if (right.Attributes != null)
            {
                PropertyOrderAttribute propertyOrderRight = right.GetAttribute<PropertyOrderAttribute>();
                if (propertyOrderRight != null)
                {
                    nRightPropertyOrder = propertyOrderRight.Order;
                }
            }
            // Example: left with Order 2 and right with no attribute (0) gives a positive result,
            // so left sorts after right. Equal orders fall through to the name comparison.
            int order = nLeftPropertyOrder == nRightPropertyOrder ?
                 0 :
                 nLeftPropertyOrder.CompareTo(nRightPropertyOrder);
            if (order != 0)
                return order;

            // string.CompareTo is culture-sensitive. A null PropertyName on the left would throw
            // here.
            return left.PropertyName.CompareTo(right.PropertyName);
        }
    }
}
