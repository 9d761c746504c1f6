/*
 * Reads a value from an object along a dotted property path ("Address.City"). An empty path gives
 * the object itself; a null on the way gives null; a name the type does not have throws.
 */
using System;
using System.Reflection;

namespace QuariNex.Controls.Wpf.Utils
{
    public static class PropertyHelper
    {
        public static object GetValue(object obj, string path)
        {
            if (string.IsNullOrEmpty(path))
                return obj;
            foreach (string name in path.Split('.'))
            {
                if (obj == null)
                    return null;
                PropertyInfo property = obj.GetType().GetProperty(name);
                if (property == null)
                    throw new ArgumentException(string.Format("Type {0} has no property {1}.", obj.GetType().FullName, name), "path");
                obj = property.GetValue(obj, null);
            }
            return obj;
        }
    }
}
