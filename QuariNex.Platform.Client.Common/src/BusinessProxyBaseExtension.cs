using System;
using System.Reflection;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Platform.Client.Common
{
    public static class BusinessProxyBaseExtension
    {
        /// <summary>
        /// Clone the data content of a business proxy data.
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy"> business proxy the extend method works on. </param>
        /// <returns>A copy of the data content.</returns>
        public static T ShallowCloneDataContract<T>(this BusinessProxyBase<T> proxy) where T : class, new()
        {
            T dataContract = proxy.DataContract;
            T newOne = new T();

            Type type = typeof(T);
            PropertyInfo[] propertyInfoArray = type.GetProperties();

            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                if (propertyInfo.CanWrite)
                {
                    var obj = propertyInfo.GetValue(dataContract, null);
                    propertyInfo.SetValue(newOne, obj, null);
                }
            }
            return newOne;
        }

        /// <summary>
        /// Copy the contents of one data object to another.
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy">business proxy the extend method works on.</param>
        /// <param name="objToCopy">The source of the object to be copied.</param>
        public static void ShallowCopyDataContract<T>(this BusinessProxyBase<T> proxy, T objToCopy) where T : class, new()
        {
            T dataObj = proxy.DataContract;

            Type type = typeof(T);
            PropertyInfo[] propertyInfoArray = type.GetProperties();

            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                if (propertyInfo.CanWrite)
                {
                    var obj = propertyInfo.GetValue(objToCopy, null);
                    propertyInfo.SetValue(dataObj, obj, null);
                }
            }
        }

        /// <summary>
        /// Clone a business proxy object
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy">business proxy the extend method works on.</param>
        /// <returns>A copy of the business proxy.</returns>
        public static BusinessProxyBase<T> ShallowCloneBP<T>(this BusinessProxyBase<T> proxy) where T : class, new()
        {
            T data = ShallowCloneDataContract(proxy);

            Type type = proxy.GetType();
            BusinessProxyBase<T> bpOject = Activator.CreateInstance(type, data) as BusinessProxyBase<T>;

            PropertyInfo[] propertyInfoArray = type.GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                if (propertyInfo.CanWrite)
                {
                    var obj = propertyInfo.GetValue(proxy, null);
                    propertyInfo.SetValue(bpOject, obj, null);
                }
            }
            return bpOject;
        }

        /// <summary>
        /// Copy the contents of one business proxy to another.
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy">business proxy the extend method works on.</param>
        /// <param name="objToCopy">The source of the object to be copied.</param>
         public static void ShallowCopyBP<T>(this BusinessProxyBase<T> proxy, BusinessProxyBase<T> objToCopy) where T : class, new()
         {
             if (objToCopy == null)
             {
                 Logger.Write("Error: The object to be copied can't be null.", Logger.Category.General, Logger.Severity.Critical);
                 return;
             }

             Type type = proxy.GetType();
 
            PropertyInfo[] propertyInfoArray = type.GetProperties();
             foreach (PropertyInfo propertyInfo in propertyInfoArray)
             {
                 if (propertyInfo.CanWrite)
                 {
                     var obj = propertyInfo.GetValue(objToCopy, null);
                     propertyInfo.SetValue(proxy, obj, null);
                 }
             }
         }

        /// <summary>
        /// Check the max length of a property
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy">business proxy the extend method works on.</param>
        /// <param name="str">the property to be checked</param>
        /// <param name="maxLen">max length</param>
        /// <returns>True: pass the default
        ///          False: oen'st pass the default</returns>
         public static bool CheckMaxLength<T>(this BusinessProxyBase<T> proxy, string str, int maxLen) where T : class, new()
         {
             return !(!String.IsNullOrEmpty(str) && str.Trim().Length > maxLen);
         }

        /// <summary>
        /// An extended method to check whether a property is empty or not.
        /// An empty or whitespaced only string property will be returned as a false.
        /// </summary>
        /// <typeparam name="T">business proxy Type</typeparam>
        /// <param name="proxy">business proxy the extend method works on.</param>
        /// <param name="str">the property to be checked</param>
        public static bool NotEmpty<T>(this BusinessProxyBase<T> proxy, string str) where T : class, new()
        {
             return !(string.IsNullOrEmpty(str) || String.IsNullOrEmpty(str.Trim()));
        }

        /// <summary>
        /// An extended method to trim whitespace in all string properties of a business proxy data
        /// </summary>
        /// <typeparam name="T">Business Proxy DataContract Type</typeparam>
        /// <param name="proxy">Business Proxy Object</param>
         public static void Trim<T>(this BusinessProxyBase<T> proxy) where T : class, new()
         {
             Type stringType = typeof(String);
             Type type = proxy.GetType();
             PropertyInfo[] propertyInfoArray = type.GetProperties();
             foreach (PropertyInfo propertyInfo in propertyInfoArray)
             {
                 if (propertyInfo.CanWrite && propertyInfo.PropertyType == stringType)
                 {
                     var obj = propertyInfo.GetValue(proxy, null) as string;
                     if (!string.IsNullOrEmpty(obj) && obj != obj.Trim())
                     {
                         propertyInfo.SetValue(proxy, obj.Trim(), null);
                     }
                 }
             }
         } 
    }
}
